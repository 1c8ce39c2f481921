/*
 * A Windows Forms control for one module's transcript: a Spread grid of transactions, a run-method
 * combo, a run-to date box, a process button and save/cancel buttons. The constructor sets up the
 * grid's look, Enter-key movement and tooltips, then calls ClearResults while the _loading flag is
 * raised. SetRunMeths filters the full run-method table by jurisdiction into _runMethSel, binds it
 * to the combo and picks a method. The _loading flag is raised around programmatic changes to the
 * combo and date box. Save/cancel enabling tracks DataChanged, and the process button's colour
 * tracks Processed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using TypedDataSets;
using IxdaRix;

namespace InterestNet
{
    public partial class SingleModuleCtrl : UserControl
    {
        /// <summary>
        /// Zero-based column positions in GridTrans_Sheet1; the enum below reuses them, so moving a
        /// column means changing only the constant here.
        /// </summary>
        private const int c_mod = 0;
        private const int c_trn = 1;
        private const int c_ref = 2;
        private const int c_cd = 3;
        private const int c_desc = 4;
        private const int c_dte = 5;
        private const int c_amt = 6;
        private const int c_strt = 7;
        private const int c_end = 8;
        private const int c_bal = 9;
        private const int c_add = 10;
        private const int c_exc = 11;
        private const int c_exd = 12;
        private const int c_sol = 13;
        private const int c_adjsort = 14;
        private const int c_tranType = 15;

        /// <summary>
        /// The same grid columns by TransTable column name.
        /// </summary>
        private enum _TRANSCRIPTS
        {
            /// <summary>
            /// Only seven grid columns have a TransTable name; the date, balance, exclusion, sort
            /// and type columns have none.
            /// </summary>
            ModNo = c_mod,
            TxnNo = c_trn,
            RefNo = c_ref,
            Code = c_cd,
            TCDesc = c_desc,
            Amount = c_amt,
            SOLDT = c_sol
        }

        /// <summary>
        /// Sort_Asc and _asc both start true, but SortAsc exposes only _asc; _sortColumn starts at
        /// 2, the c_ref column.
        /// </summary>
        private bool Sort_Asc = true;
        private int _sortColumn = 2;
        private bool _asc = true; // default to asc

        public event WeClicked Clcked;

        public event ProcessBtnClickDlgt Process;

        public event CancelNewModDlgt CancelNewMod;

        public event SyncControlsDlgt SyncControls;

        public event UpdateExclControlDlgt UpdateExclControl;

        public event SaveTranscriptChangesDlgt SaveTranscriptChanges;

        public event CancelTranscriptChangesDlgt CancelTranscriptChanges;

        public event CheckForChangesDlgt CheckForChanges;

        public event ClearTranOptionDlgt clearTransOption;

        public event CheckLcuDlgt checklcu;

        public event SaveRunToAndRunMethDlgt SaveRunToAndRunMeth;

        public bool ClearMultiResults
        {
            get { return this._clearMultiResults; }
            set { this._clearMultiResults = value; }
        }

        public int CurrentTxnNo => this._currentTxnNo;

        public bool Loading
        {
            get { return this._loading; }
            set { this._loading = value; }
        }

        public bool ModEditRefresh
        {
            get { return this._modEditRefresh; }
            set { this._modEditRefresh = value; }
        }

        /// <summary>
        /// The setter mirrors the flag onto both buttons, so setting true enables save and cancel
        /// together and setting false disables both.
        /// </summary>
        public bool DataChanged
        {
            get { return this._dataChanged; }
            set
            {
                this._dataChanged = value;
                if (this._dataChanged)
                {
                    this.btnTransSave.Enabled = (true);
                    this.btnTransCancel.Enabled = (true);
                }
                else
                {
                    this.btnTransSave.Enabled = (false);
                    this.btnTransCancel.Enabled = (false);
                }
            }
        }

        /// <summary>
        /// InitializeComponent must run first so the grid and buttons exist; _ind must be set
        /// before TCComboData is built from its StaticINData.
        /// </summary>
        public SingleModuleCtrl()
        {
            InitializeComponent();
            // With these three switched off, binding data to the sheet keeps the designer's column
            // widths, cell types and headings.
            this.GridTrans_Sheet1.DataAutoSizeColumns = false;
            this.GridTrans_Sheet1.DataAutoCellTypes = false;
            this.GridTrans_Sheet1.DataAutoHeadings = false;
            ButtonIconsizer.SizeIcons(this);
            this._ind = InterestNetSingleton.IntNetAppObj.Instance;
            TabForEnter2.ControlSet(this);
            ButtonIconsizer.SetFontSize(this);

            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(this.btnTransSave, "Save transaction changes");
            toolTip.SetToolTip(this.btnTransCancel, "Cancel transaction changes");
            toolTip.SetToolTip(this.btnTransAddLine, "Add transaction");
            toolTip.SetToolTip(this.btnTransDeleteLine, "Delete transaction");

            this.GridTrans.InterfaceRenderer = null;
            this.GridTrans.FocusRenderer = new DefaultFocusIndicatorRenderer();
            this.GridTrans.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            this.GridTrans.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.GridTrans.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            ((FpScrollBar)this.GridTrans.HorizontalScrollBar).Renderer = null;
            ((FpScrollBar)this.GridTrans.VerticalScrollBar).Renderer = null;
            this.GridTrans_Sheet1.GrayAreaBackColor = Color.White;

            // The new InputMap is replaced at once by the grid's own map; Return is mapped in both
            // modes so Enter wraps to the next column whether the grid or its cell editor has
            // focus.
            InputMap inputMap = new InputMap();
            inputMap = this.GridTrans.GetInputMap(InputMapMode.WhenAncestorOfFocused);
            inputMap.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);
            inputMap = this.GridTrans.GetInputMap(InputMapMode.WhenFocused);
            inputMap.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);

            this.ddbRunTo.GotFocus += new EventHandler(mskRunTo_GotFocus);

            // ClearResults runs with _loading raised, and the flag is lowered again straight
            // after.
            this._loading = true;
            ClearResults(false);
            this._loading = false;
            this.TCComboData = new TransCodeStringArrays(this._ind.StaticINData);
        }

        /// <summary>
        /// Disables the buttons directly rather than through DataChanged, so _dataChanged keeps
        /// whatever value it already had.
        /// </summary>
        private void SingleModuleCtrl_Load(object sender, EventArgs e)
        {
            this.GridTrans.SetViewportLeftColumn(0, 0);
            this.btnTransSave.Enabled = false;
            this.btnTransCancel.Enabled = false;
        }

        /// <summary>
        /// An unprocessed state paints the process button's text red; true restores the system text
        /// colour.
        /// </summary>
        public bool Processed
        {
            get { return this._processed; }
            set
            {
                this._processed = value;
                if (!this._processed)
                {
                    this.btnProcess.ForeColor = Color.Red;
                }
                else
                {
                    this.btnProcess.ForeColor = SystemColors.ControlText;
                }
            }
        }

        public dsRunMethods.DecRunMethDataTable RunMeths
        {
            get { return this._runMeths; }
            set { this._runMeths = value; }
        }

        /// <summary>
        /// The setter only swaps the field this control reads; it does not attach the new sheet to
        /// GridTrans.
        /// </summary>
        public SheetView SheetView
        {
            get { return this.GridTrans_Sheet1; }
            set { this.GridTrans_Sheet1 = value; }
        }

        /// <summary>
        /// A null value is stored but leaves label1 showing its previous text.
        /// </summary>
        public string ButtonText
        {
            get { return this._buttonText; }
            set
            {
                this._buttonText = value;
                if (this._buttonText != null)
                {
                    this.label1.Text = this._buttonText;
                }
            }
        }

        public TransData.TransTableDataTable FileTranscripts
        {
            get { return this._fileTranscripts; }
            set { this._fileTranscripts = value; }
        }

        public StaticINData StaticINData
        {
            get { return this._staticINData; }
            set { this._staticINData = value; }
        }

        public TransData.TransTableDataTable SelectedTranscripts
        {
            get { return this._selectedTranscripts; }
            set { this._selectedTranscripts = value; }
        }

        public int RMNo
        {
            get { return this._RMNo; }
            set { this._RMNo = value; }
        }

        public int TranFilter
        {
            get { return this._tranFilter; }
            set { this._tranFilter = value; }
        }

        public int SortColumn => this._sortColumn;

        public bool SortAsc => this._asc;

        /// <summary>
        /// The value is a date packed as a yyyymmdd integer; only positive values reach the date
        /// box, so zero or a negative number is stored while the box keeps its old date.
        /// </summary>
        public int RunToDate
        {
            get { return this._runToDate; }
            set
            {
                this._runToDate = value;
                if (this._runToDate > 0)
                {
                    this._loading = true;
                    this.ddbRunTo.IntDateYYYYMMDD = this._runToDate;
                    this._loading = false;
                }
            }
        }

        public int JurCD
        {
            get { return this._jurCD; }
            set { this._jurCD = value; }
        }

        /// <summary>
        /// Either keeps the current filtered list or rebuilds it, then selects a method; _loading
        /// is raised throughout so combo handlers can tell this is not a user change.
        /// </summary>
        public void SetRunMeths(int jurCD)
        {
            this._ind = InterestNetSingleton.IntNetAppObj.Instance;
            this._loading = true;

            // The jurisdiction's default method; indexing [0] throws when JurisDef has no row for
            // jurCD.
            int jurisRMNo = (int)this._ind.JurInt.JurisDef.Select("JurCD=" + jurCD)[0]["RMNo"];

            // The filtered list is kept when it holds both the jurisdiction default and a positive
            // current _RMNo; the selection moves to the jurisdiction default only when the
            // jurisdiction differs from the last one.
            if (this._runMethSel != null && this._runMethSel.FindByRMNo(jurisRMNo) != null && this._RMNo > 0 && this._runMethSel.FindByRMNo(this._RMNo) != null)
            {
                if (this._jurCD != jurCD)
                {
                    this.cmbRunMethod.SelectedValue = jurisRMNo;
                    this._jurCD = jurCD;
                }
                this._loading = false;
                return;
            }

            if (this._runMethSel != null)
            {
                this._runMethSel.Dispose();
            }
            this._runMethSel = new dsRunMethods.DecRunMethDataTable();

            // Jurisdictions 1 and 2 get methods 1 to 1999 minus the shared 11 to 15; every other
            // jurisdiction gets 2000 to 3999 plus 11 to 15. For example, method 12 appears only
            // outside jurisdictions 1 and 2, and method 500 only for them.
            bool lowRange = jurCD == 1 || jurCD == 2;
            int[] sharedMethods = new int[] { 11, 12, 13, 14, 15 };
            foreach (dsRunMethods.DecRunMethRow row in this._runMeths)
            {
                if (lowRange)
                {
                    if (DataUtil.Between<int>(row.RMNo, 1, 1999) && !InList(row.RMNo, sharedMethods))
                    {
                        this._runMethSel.ImportRow(row);
                    }
                }
                else if (DataUtil.Between<int>(row.RMNo, 2000, 3999) || InList(row.RMNo, sharedMethods))
                {
                    this._runMethSel.ImportRow(row);
                }
            }
            // Marks the imported rows unchanged so the copy carries no pending row states.
            this._runMethSel.AcceptChanges();

            // The file's own single-module method wins when the filtered list contains it;
            // otherwise the jurisdiction default is used. _IC must be set before this path runs,
            // as its CurrentFileID picks the file row.
            int fileRMNo = this._ind.INLocalRW.FileDefaults.FindByIdentifier(this._IC.CurrentFileID).RMSingle;
            if (this._runMethSel.FindByRMNo(fileRMNo) != null)
            {
                this._RMNo = fileRMNo;
            }
            else
            {
                this._RMNo = (int)this._ind.JurInt.JurisDef.Select("JurCD=" + jurCD)[0]["RMNo"];
            }
            this._jurCD = jurCD;
            // The source is bound before the display and value members are named, and
            // SelectedValue is set last, once RMNo is the value member.
            this.cmbRunMethod.DataSource = this._runMethSel;
            this.cmbRunMethod.DisplayMember = "sDesc";
            this.cmbRunMethod.ValueMember = "RMNo";
            this.cmbRunMethod.SelectedValue = this._RMNo;
            this._loading = false;
            // Called directly after _loading is lowered, with a string as sender instead of the
            // combo and null event arguments.
            cmbRunMethod_SelectedIndexChanged("ClearMultiFalse", null);
        }

        /// <summary>
        /// Linear search through the array with LINQ Contains.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        private string _buttonText;

        private int _currentTxnNo;

        private int _selectedModule;
        private int _irsTranCodes;

        private TransData.TransTableDataTable _fileTranscripts;
        private TransData.TransTableDataTable _selectedTranscripts;
        private StaticINData _staticINData;

        /// <summary>
        /// Public so the host can assign it; SetRunMeths reads the current file identifier from it.
        /// </summary>
        public IntNetCtrls _IC;

        private int _runToDate;

        private object preCode;
        private object preMsg;
        private object preDate;
        private object preRef;
        private object preExcVal;
        private object preSOL;

        private bool _loading;
        private bool _modEditRefresh;

        private int OldModNo = -1;
        private int _sortshiftrow = -1;
        private int _preSortRow = -1;

        dsRunMethods.DecRunMethDataTable _runMeths;
        dsRunMethods.DecRunMethDataTable _runMethSel;
        InterestNetSingleton.IntNetAppObj _ind;

        private int _jurCD;
        private int _RMNo;
        private int _tranFilter;

        /// <summary>
        /// Built once in the constructor from the singleton's StaticINData, not from the
        /// StaticINData property.
        /// </summary>
        private TransCodeStringArrays TCComboData;

        private bool _showNettingCodes;

        private bool _processed;
        private bool _dataChanged;

        private bool _clearMultiResults;
        private bool _gattEnabled;
        private bool _lcuEnabled;

        private bool runOnce;
        private bool combClosing;
        private bool combClosingLC;
        private bool SortClick;

        private bool _invalidCodeEntered;

        bool soldatelocked;
        private int _addedTxn;
        private bool TranFilterChg;

        private bool _dateError;
        private object selTranCode;
        private object selTranDesc;
        private object selExclText;
        private object selExclCD;
        private FarPoint.Win.Spread.Model.CellRange _selRange;
        private IContainer components;
        private Panel pnlSingLeMod;
        private ComboBox cmbTransFilter;
        private Button btnTransSave;
        private Button btnTransCancel;
        private Button btnTransAddLine;
        private Button btnTransDeleteLine;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private ComboBox cmbRunMethod;
        private Label label3;
        private Label label2;
        private Button btnProcess;
        private FpSpread GridTrans;
        private SheetView GridTrans_Sheet1;
        private Panel panel2;
        private Panel panel1;
        private Panel panel3;
        private Label label1;
        public TextBox txtComputedDefInt;
        public TextBox txtTranscriptDefInt;
        public TextBox txtDefIntAdjustment;
        public TextBox txtPrincipal;
        public TextBox txtResult;
        /// <summary>
        /// The constructor attaches mskRunTo_GotFocus to this box's GotFocus event.
        /// </summary>
        private DMIDateBox ddbRunTo;
        public TextBox txtComputedOvrInt;
        public TextBox txtTranscriptOvrInt;
        public TextBox txtOvrIntAdjustment;
        private Label lblOvrInt;
        private Label lblDefInt;
        private Label row17sizer;
        private Label RowHeader20sizer;
    }
}
