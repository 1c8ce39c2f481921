/*
 * Edits and runs quick-calc run sets: lists of transcript transactions for one module, each of
 * which may carry its own dates and exclusion code. LoadModule fills the header table _qcHdr and
 * the detail table _qcDet from the shared quick-calc dataset. LoadSpreads then projects transcript
 * rows into two grids: the upper GridQCTrans offers transactions not yet in the set, and the lower
 * GridTrans shows the set, where Adj/End, Susp Start and Excl can be edited. Grid edits flow back
 * into _qcDet through SaveRunSetPre, and saving validates with UpdateBaseTbls before merging into
 * the shared tables. Process builds QCModule and QCTranscripts and raises Process, and every
 * change calls ClearResults. IC, RunMeths and SelectedModNo must be set before LoadModule can do
 * any work.
 */
namespace InterestNet
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using FarPoint.Win.Spread;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Hosts the two grids, bound to the typed tables _txnSelect and _txnSelected, and raises four
	/// events that the containing form handles. The result text boxes are public fields, so code
	/// outside this control can fill and read them.
	/// </summary>
	public class QuickCalcCtrl : System.Windows.Forms.UserControl
	{

		#region Public Fields and constructor
		/// <summary>
		/// Raised with Add, Edit or Copy by the three run-set buttons. The event is invoked
		/// directly, so a subscriber must be attached before those buttons are clicked.
		/// </summary>
		public delegate void AddCopyEditRunSetDlgt(QCRunSetEditMode mode);
		public event AddCopyEditRunSetDlgt EditRunSet;

		public delegate void ProcessBtnClickDlgt();
		/// <summary>
		/// Raised by btnProcess_Click only after QCModule and QCTranscripts have been rebuilt and
		/// accepted. It is invoked directly and needs a subscriber.
		/// </summary>
		public event ProcessBtnClickDlgt Process;

		public delegate void CloseDlgt();
		/// <summary>
		/// Raised by the cancel button after any unsaved quick-calc changes in the shared dataset
		/// have been rejected.
		/// </summary>
		public event CloseDlgt Close;

		public delegate void SaveRunSetDltg();
		/// <summary>
		/// Raised only after UpdateBaseTbls succeeds, either from the save button or when the user
		/// answers Yes while switching run sets.
		/// </summary>
		public event SaveRunSetDltg SaveRunSet;
		#endregion

		#region Private Constants
		/// <summary>
		/// Column indexes of the upper grid (transactions not yet in the run set). They follow the
		/// field order of the anonymous rows built in LoadSpreads, so reordering those fields moves
		/// every column.
		/// </summary>
		private const int _mod = 0, _txn = 1, _ref = 2, _tc = 3, _td = 4, _tdt = 5, _ta = 6, _sd = 7, _ad = 8;
		/// <summary>
		/// Column indexes of the lower grid (transactions in the run set), in the field order of
		/// the selectResults projection. _EC (8) holds the numeric exclusion code, _inc (11) its
		/// one-letter display, and _or (12) the override flag.
		/// </summary>
		private const int _smod = 0, _qcno = 1, _stxn = 2, _sref = 3, _stc = 4, _std = 5, _stdt = 6, _sta = 7, _EC = 8, _ssd = 9, _sad = 10, _inc = 11, _or = 12;
		#endregion

		#region Private Fields
		/// <summary>
		/// Set false by ClearResults. Only the Processed property can set it true.
		/// </summary>
		private bool _processed;
		/// <summary>
		/// The full list of run methods, supplied through RunMeths. SetRunMeths filters it for the
		/// current jurisdiction.
		/// </summary>
		private TypedDataSets.dsRunMethods.DecRunMethDataTable _runMeths;
		/// <summary>
		/// The filtered copy bound to cmbRunMethod. Each SetRunMeths disposes the old copy and
		/// builds a new one.
		/// </summary>
		private TypedDataSets.dsRunMethods.DecRunMethDataTable _runMethSel;
		/// <summary>
		/// The application singleton. It supplies jurisdiction and tax type descriptions, file
		/// defaults, feature numbers and the tax transaction code list.
		/// </summary>
		private InterestNetSingleton.IntNetAppObj _ind;
		private IntNetCtrls _IC;

		/// <summary>
		/// Data source of the upper grid. It is cleared and refilled on every LoadSpreads, never
		/// replaced.
		/// </summary>
		private TypedDataSets.QCTransData.TransSelectDataTable _txnSelect;
		/// <summary>
		/// Data source of the lower grid. It is also refilled on every LoadSpreads, so a grid value
		/// survives a rebuild only once SaveRunSetPre has copied it into _qcDet.
		/// </summary>
		private TypedDataSets.QCTransData.TransSelectedDataTable _txnSelected;
		/// <summary>
		/// The transcript built for one Process run. It stays null until the first run.
		/// </summary>
		private TypedDataSets.dsModule.TranscriptDataTable _qcTranscript;
		/// <summary>
		/// The one-row module copy for a Process run. ClearResults sets it to null.
		/// </summary>
		private TypedDataSets.dsModule.ModuleDataTable _qcModule;
		/// <summary>
		/// Working copy of the current set's detail rows, for the current module only. Its row
		/// events enable Save once LoadSpreads has attached them.
		/// </summary>
		private TypedDataSets.dsQuickCalc.QuickCalcsDetDataTable _qcDet;
		/// <summary>
		/// Every header row of the current module, in description order. cmbSavedRuns is bound to
		/// this table.
		/// </summary>
		private TypedDataSets.dsQuickCalc.QuickCalcsHdrDataTable _qcHdr;
		/// <summary>
		/// The module row found by LoadModule. A new Temp Work header takes its interest settings
		/// from this row.
		/// </summary>
		private TypedDataSets.dsModule.ModuleRow _modrow;

		/// <summary>
		/// Transcript rows of the current module that pass _tranFilter. Each LoadSpreads rebuilds
		/// it, and Add and Add All look transactions up here.
		/// </summary>
		private TypedDataSets.dsModule.TranscriptDataTable _txntable;


		/// <summary>
		/// The current module number. SelectedModNo sets it, and it keys every select and find in
		/// this control.
		/// </summary>
		private int _modNo;
		private int _jurCD;
		/// <summary>
		/// The run-to date as a yyyymmdd integer.
		/// </summary>
		private int _runToDate;
		/// <summary>
		/// The jurisdiction's default run method, taken from the jurisdiction definition by
		/// SetRunMeths.
		/// </summary>
		private int _RMNo;
		/// <summary>
		/// The current set number. 0 means no set is chosen, and LoadModule then picks the first
		/// set in the combo.
		/// </summary>
		private int _QCNo;
		/// <summary>
		/// Filter code 1 to 5, using the codes listed in LoadTranFilterCombo. LoadSpreads reads it.
		/// </summary>
		private int _tranFilter;
		/// <summary>
		/// While true, cmbSavedRuns_SelectedIndexChanged returns at once, so programmatic changes
		/// to the combo are not taken as a user switch.
		/// </summary>
		private bool _LoadCombo;
		/// <summary>
		/// The module in use before the last SelectedModNo assignment. LoadModule compares it with
		/// _modNo to decide whether to reload.
		/// </summary>
		private int _lastModNo;
		/// <summary>
		/// Set by the date cell type when an entry is invalid. GridTrans_LeaveCell_1 reads it once
		/// and clears it.
		/// </summary>
		private bool _dateError;
		/// <summary>
		/// While true, the run-method and filter handlers ignore changes made by code.
		/// </summary>
		private bool _loading;

		/// <summary>
		/// Cell values captured when a lower-grid cell is entered or clicked. They are the baseline
		/// for change tests and are used to restore a rejected Excl letter or a date on Escape.
		/// </summary>
		private object preExcVal, preAdjVal, preSuspVal, preDate;

		/// <summary>
		/// The most recent lower-grid selection range. The paste and drag-fill guards read it.
		/// </summary>
		private FarPoint.Win.Spread.Model.CellRange _selRange;
		#endregion

		#region Controls
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlSingLeMod;
		private System.Windows.Forms.ComboBox cmbTransFilter;
		private System.Windows.Forms.Button btnTransSave;
		private System.Windows.Forms.Button btnTransCancel;
		private System.Windows.Forms.Button btnTransAddLine;
		private System.Windows.Forms.Button btnTransDeleteLine;
		public System.Windows.Forms.TextBox txtTranscriptOvrInt;
		public System.Windows.Forms.TextBox txtOvrIntAdjustment;
		public System.Windows.Forms.TextBox txtPrincipal;
		public System.Windows.Forms.TextBox txtResult;
		private System.Windows.Forms.Label lblNetDueRf;
		private System.Windows.Forms.Label lblPrinc;
		private System.Windows.Forms.Label lblOvrInt;
		private System.Windows.Forms.Label lblDefInt;
		private System.Windows.Forms.ComboBox cmbRunMethod;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnProcess;
		private FarPoint.Win.Spread.FpSpread GridTrans;
		private FarPoint.Win.Spread.SheetView GridTrans_Sheet1;
		private System.Windows.Forms.Panel pnlSaveRuns;
		private System.Windows.Forms.Panel pnlProcess;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label lblCurrMod;
		private FarPoint.Win.Spread.FpSpread GridQCTrans;
		private FarPoint.Win.Spread.SheetView GridQCTrans_Sheet1;
		private System.Windows.Forms.Splitter spltrQc;
		private System.Windows.Forms.Button btnRemAll;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAddAll;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Splitter spltQc2;
		private System.Windows.Forms.Panel pnlQcMid;
		private System.Windows.Forms.Label lblSaveRuns;
		private System.Windows.Forms.ComboBox cmbSavedRuns;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnCopy;
		private System.Windows.Forms.Button btnFreeze;
		private System.Windows.Forms.Label lblQc;
		private System.Windows.Forms.Panel panel1;
		private IxdaRix.DMIDateBox ddbRunToDate;
		public System.Windows.Forms.TextBox txtComputedDefInt;
		public System.Windows.Forms.TextBox txtTranscriptDefInt;
		public System.Windows.Forms.TextBox txtDefIntAdjustment;
		public System.Windows.Forms.TextBox txtComputedOvrInt;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label Row17sizer;
		#endregion

		#region Public Properties
		/// <summary>
		/// Run-to date as yyyymmdd, as set from the header or the date box.
		/// </summary>
		public int RunToDate
		{
			get { return _runToDate; }
		}

		public int RunMethod
		{
			// Returns the jurisdiction default from SetRunMeths, not the method chosen in
			// cmbRunMethod. The chosen method is stored in the header row's RunMeth.
			get { return _RMNo; }
		}

		/// <summary>
		/// Setting a different set number reloads that set's date, method and grids. An unknown
		/// number is stored without a reload.
		/// </summary>
		public int CurrentQCNo
		{
			// Unlike cmbSavedRuns_SelectedIndexChanged, this setter does not ask about unsaved
			// edits and does not move the combo selection.
			set
			{
				if (_QCNo != value)
				{
					_QCNo = value;
					if (_qcHdr.FindByModNoQCNo(_modNo, _QCNo) != null)
					{
						_runToDate = _qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunToDT;
						ddbRunToDate.IntDateYYYYMMDD = _runToDate;
						cmbRunMethod.SelectedValue = _qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunMeth;
						_qcDet.Clear();
						LoadSpreads("", DataMode.Load);
					}
				}
			}
			get { return _QCNo; }
		}

		/// <summary>
		/// The number in use before is kept in _lastModNo, so LoadModule can tell whether the
		/// module changed.
		/// </summary>
		public int SelectedModNo
		{
			get { return _modNo; }
			// Both branches leave _lastModNo equal to the old _modNo. For example, with _modNo 5,
			// setting 7 gives _lastModNo 5 and _modNo 7. Setting 7 again gives _lastModNo 7, so
			// the next LoadModule returns false without loading.
			set
			{
				if (_lastModNo != _modNo)
				{
					_lastModNo = _modNo;
				}
				_modNo = value;
			}
		}

		/// <summary>
		/// Must be set before LoadModule runs. Module, transcript and quick-calc data, and the main
		/// form settings, are all reached through it.
		/// </summary>
		public IntNetCtrls IC
		{
			get { return _IC; }
			set
			{
				_IC = value;
			}
		}

		public bool Processed
		{
			get { return _processed; }
			set
			{
				_processed = value;
			}
		}

		/// <summary>
		/// Setting this does not reload the grids. LoadTranFilterCombo shows the value in the combo
		/// on the next module load.
		/// </summary>
		public int TranFilter
		{
			get { return _tranFilter; }
			set { _tranFilter = value; }
		}

		/// <summary>
		/// Must be set before SetRunMeths runs, because that method enumerates this table.
		/// </summary>
		public TypedDataSets.dsRunMethods.DecRunMethDataTable RunMeths
		{
			get { return _runMeths; }
			set
			{
				_runMeths = value;
			}
		}

		/// <summary>
		/// The Save button's Enabled state serves as the unsaved-changes flag. LoadModule and
		/// cmbSavedRuns_SelectedIndexChanged test it before they prompt.
		/// </summary>
		public bool SaveEnabled
		{
			get { return btnTransSave.Enabled; }
			set { btnTransSave.Enabled = value; }
		}

		/// <summary>
		/// Returns the working table itself. Changes a caller makes to it raise the Save-enabling
		/// row handlers once those are attached.
		/// </summary>
		public TypedDataSets.dsQuickCalc.QuickCalcsDetDataTable QuickCalcDet
		{
			get { return _qcDet; }
		}

		/// <summary>
		/// Assigning a new table does not rebind cmbSavedRuns. LoadModule clears whatever table is
		/// stored here and refills it.
		/// </summary>
		public TypedDataSets.dsQuickCalc.QuickCalcsHdrDataTable QuickCalcHdr
		{
			get { return _qcHdr; }
			set { _qcHdr = value; }
		}

		/// <summary>
		/// Null until Process has run once. Each run then replaces it with a new table.
		/// </summary>
		public TypedDataSets.dsModule.TranscriptDataTable QCTranscripts
		{
			get { return _qcTranscript; }
		}

		/// <summary>
		/// Null before Process runs and again after ClearResults.
		/// </summary>
		public TypedDataSets.dsModule.ModuleDataTable QCModule
		{
			get { return _qcModule; }
		}

		/// <summary>
		/// Set by LoadModule from the module row. SetRunMeths uses it to choose between the federal
		/// and other method ranges.
		/// </summary>
		public int JurCD
		{
			get { return _jurCD; }
		}

		/// <summary>
		/// Reads the transcript overpayment box. A value in parentheses becomes negative, e.g.
		/// "(1,234.50)" is read as -1234.5. The dash placeholder from ClearResults is not a number,
		/// so read only after processing.
		/// </summary>
		public double DefInt
		{
			get
			{
				if (txtTranscriptOvrInt.Text.Contains("("))
				{
					string strInt = txtTranscriptOvrInt.Text.Replace('(', '-').Replace(')', ' ');
					return Convert.ToDouble(strInt, System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					return Convert.ToDouble(txtTranscriptOvrInt.Text, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// Uses the same parenthesis rule as DefInt, applied to the overpayment adjustment box.
		/// </summary>
		public double OverInt
		{
			get
			{
				if (txtOvrIntAdjustment.Text.Contains("("))
				{
					string strInt = txtOvrIntAdjustment.Text.Replace('(', '-').Replace(')', ' ');
					return Convert.ToDouble(strInt, System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					return Convert.ToDouble(txtOvrIntAdjustment.Text, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// Uses the same parenthesis rule, applied to the principal box.
		/// </summary>
		public double Principle
		{
			get
			{
				if (txtPrincipal.Text.Contains("("))
				{
					string strInt = txtPrincipal.Text.Replace('(', '-').Replace(')', ' ');
					return Convert.ToDouble(strInt, System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					return Convert.ToDouble(txtPrincipal.Text, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// Uses the same parenthesis rule, applied to the Total box.
		/// </summary>
		public double NetResult
		{
			get
			{
				if (txtResult.Text.Contains("("))
				{
					string strInt = txtResult.Text.Replace('(', '-').Replace(')', ' ');
					return Convert.ToDouble(strInt, System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					return Convert.ToDouble(txtResult.Text, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}


		#endregion

		#region Private Properties

		/// <summary>
		/// Sort direction of the lower grid. It goes with _tranSortCol.
		/// </summary>
		private bool sort_asc1 = true;
		/// <summary>
		/// Sort direction of the upper grid. It goes with _QcTxnSortCol.
		/// </summary>
		private bool sort_asc2 = true;
		/// <summary>
		/// Ration of top to bottom grids 
		/// </summary>
		private double rationVal = .47;
		/// <summary>
		/// Distinct transaction numbers selected in the lower grid. Remove deletes these.
		/// </summary>
		List<int> selectTxn = new List<int>();
		/// <summary>
		/// Distinct transaction numbers selected in the upper grid. Add copies these into the set.
		/// </summary>
		List<int> selectQCtxn = new List<int>();
		/// <summary>
		/// TxnNo column indexes: 1 in the upper grid (ModNo, TxnNo, ...) and 2 in the lower grid
		/// (ModNo, QCNo, TxnNo, ...).
		/// </summary>
		int QCtxnNoCol = 1;
		int txnNoCol = 2;
		/// <summary>
		/// Remembered sort columns. Both defaults point at RefNo: index 3 in the lower grid and
		/// index 2 in the upper grid.
		/// </summary>
		int _tranSortCol = 3;
		int _QcTxnSortCol = 2;
		#endregion

		/// <summary>
		/// Sizes the upper grid to 47% of the panel, truncated. For example, a panel height of 276
		/// gives 129.72, so 129.
		/// </summary>
		public void SetMiddle()
		{
			int pn = panel3.Height;
			double pnv = pn * rationVal;
			GridQCTrans.Height = Convert.ToInt32(Math.Truncate(pnv));
		}

		public QuickCalcCtrl()
		{

			this.InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            TabForEnter2.ControlSet(this);
            ButtonIconsizer.SetFontSize(this);
			ToolTip tp = new ToolTip();
			tp.SetToolTip(this.btnTransAddLine, "Add run");
			tp.SetToolTip(this.btnEdit, "Edit run");
			tp.SetToolTip(this.btnCopy, "Copy run");
			tp.SetToolTip(this.btnTransDeleteLine, "Delete run");
			tp.SetToolTip(this.btnTransSave, "Save changes");
			tp.SetToolTip(this.btnTransCancel, "Cancel changes and close");
			_ind = InterestNetSingleton.IntNetAppObj.Instance;

			// Header and corner renderers are replaced and visual styles are turned off, so both
			// grids draw flat headers.
			GridQCTrans.InterfaceRenderer = null;
			GridQCTrans.FocusRenderer = new DefaultFocusIndicatorRenderer();
			GridQCTrans.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
			GridQCTrans.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
			GridQCTrans.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
			((FarPoint.Win.Spread.FpScrollBar)GridQCTrans.HorizontalScrollBar).Renderer = null;
			((FarPoint.Win.Spread.FpScrollBar)GridQCTrans.VerticalScrollBar).Renderer = null;

			this.GridQCTrans_Sheet1.GrayAreaBackColor = Color.White;
			// With auto sizing and auto headings off, binding a data source does not overwrite the
			// widths and labels that LoadSpreads sets.
			this.GridQCTrans_Sheet1.DataAutoSizeColumns = false;
			this.GridQCTrans_Sheet1.DataAutoHeadings = false;

			GridTrans.InterfaceRenderer = null;
			GridTrans.FocusRenderer = new DefaultFocusIndicatorRenderer();
			GridTrans.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
			GridTrans.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
			GridTrans.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
			((FarPoint.Win.Spread.FpScrollBar)this.GridTrans.HorizontalScrollBar).Renderer = null;
			((FarPoint.Win.Spread.FpScrollBar)this.GridTrans.VerticalScrollBar).Renderer = null;

			this.GridTrans_Sheet1.GrayAreaBackColor = Color.White;
			this.GridTrans_Sheet1.DataAutoSizeColumns = false;
			this.GridTrans_Sheet1.DataAutoHeadings = false;

			// Enter moves to the next column and wraps, both while the grid or one of its children
			// has focus.
			InputMap im = new InputMap();
			im = GridTrans.GetInputMap(InputMapMode.WhenAncestorOfFocused);
			im.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);
			im = GridTrans.GetInputMap(InputMapMode.WhenFocused);
			im.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);

			// Empty tables are created here, so CurrentQCNo and the public table properties have
			// something to search before the first LoadModule.
			_qcHdr = new TypedDataSets.dsQuickCalc.QuickCalcsHdrDataTable();
			_qcDet = new TypedDataSets.dsQuickCalc.QuickCalcsDetDataTable();

			_txnSelect = new TypedDataSets.QCTransData.TransSelectDataTable();
			_txnSelected = new TypedDataSets.QCTransData.TransSelectedDataTable();

			// These handlers are added after InitializeComponent has already wired
			// GridTrans_LeaveCell_1 and GridTrans_CellClick_1. Each leave and click therefore runs
			// both handlers, with the InitializeComponent ones first.
			GridTrans.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(GridTrans_LeaveCell);
			GridTrans.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(GridTrans_CellClick);
			GridTrans.ComboDropDown += new FarPoint.Win.Spread.EditorNotifyEventHandler(GridTrans_ComboDropDown);
			GridTrans.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(GridTrans_ComboCloseUp);
			btnTransSave.Enabled = false;
		}

		/// <summary>
		/// With SelectedModNo still unset, both module numbers are 0 and LoadModule returns without
		/// loading.
		/// </summary>
		private void QuickCalcCtrl_Load(object sender, System.EventArgs e)
		{
			LoadModule(true);
		}

		/// <summary>
		/// Unless _modNo is also 0, the next LoadModule call reloads.
		/// </summary>
		public void ResetLastMod()
		{
			_lastModNo = 0;
		}

		/// <summary>
		/// Returns false and does nothing when the module has not changed since the last load.
		/// ResetLastMod forces a reload.
		/// </summary>
		public bool LoadModule(bool saveRunSet)
		{
			if (_modNo == _lastModNo)
			{
				return false;
			}

			// Pending edits belong to the previous module (_lastModNo).
			if (btnTransSave.Enabled)
			{
				int tempMod = 0;
				DialogResult saveChanges = MessageBox.Show("Changes have been made to this Quick Calc Run Set. Save?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (saveChanges == DialogResult.Cancel)
				{
					// On Cancel the previous module is restored and reselected in the module list,
					// so the selection matches the data still shown.
					_modNo = _lastModNo;
					_IC.ModuleSelection.SelectedModNo = _modNo;
					_IC.ModuleSelection.SelectModule();
					return false;
				}
				else if (saveChanges == DialogResult.Yes)
				{
					// The save runs under the previous module number, because SaveRunSetFollowUp
					// and UpdateBaseTbls look rows up by _modNo. The new number is restored
					// afterwards.
					tempMod = _modNo;
					_modNo = _lastModNo;
					btnTransSave_Click(null, null);
					// Save still enabled means UpdateBaseTbls rejected the data. The previous
					// module stays current, in _modNo and in the module list, so the user can
					// correct it.
					if (btnTransSave.Enabled)
					{
						_IC.ModuleSelection.SelectedModNo = _modNo;
						_IC.ModuleSelection.SelectModule();
						return false;
					}
					_modNo = tempMod;
				}
				else
				{
					// Answering No rejects the shared quick-calc changes. The local tables are
					// cleared a few lines below anyway.
					if (_IC.DMIQuickCalc.GetChanges() != null)
					{
						_IC.DMIQuickCalc.QuickCalcsHdr.RejectChanges();
						_IC.DMIQuickCalc.QuickCalcsDet.RejectChanges();
					}
				}

			}
			// When saveRunSet is false the chosen run set is forgotten, and the first set in the
			// combo is chosen below.
			if (!saveRunSet)
				_QCNo = 0;

			ClearResults();
			btnAdd.Enabled = false;
			btnRemove.Enabled = false;
			LoadTranFilterCombo();
			// The row is used directly, so _modNo must name an existing module row.
			_modrow = _IC.DMIModule.Module.FindByModNo(_modNo);
			_jurCD = _modrow.JurCD;
			SetRunMeths();
			// The file default run-to date only seeds a new Temp Work header. Once a header row
			// exists, its RunToDT replaces this value below.
			_runToDate = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID).RunToSingle;
			// The label shows jurisdiction, ID, tax type, year, a two-digit month and the module
			// description. For example, month 3 is shown as "03".
			lblCurrMod.Text =
				"Selected Module: " + _ind.JurInt.JurisDef.FindByJurCD(_jurCD).sDesc + " " + _IC.DMIModule.Module.FindByModNo(_modNo).IDNo + " " +
				_ind.StaticINData.TaxType.FindByTaxType(_IC.DMIModule.Module.FindByModNo(_modNo).TaxType).sDesc + " " +
				_IC.DMIModule.Module.FindByModNo(_modNo).TaxYear + "/" + _IC.DMIModule.Module.FindByModNo(_modNo).TaxMonth.ToString().PadLeft(2, '0') + _IC.DMIModule.Module.FindByModNo(_modNo).ModDesc;

			// The local tables are emptied and accepted so rows from the previous module cannot
			// count as changes. Accepting the shared dataset as well means a later RejectChanges
			// there can only undo edits made after this point.
			_qcHdr.Clear();
			_qcDet.Clear();
			_qcHdr.AcceptChanges();
			_qcDet.AcceptChanges();
			_IC.DMIQuickCalc.AcceptChanges();

			// Only this module's headers are taken, sorted by description. That order becomes the
			// combo order and decides which set is "first".
			var rows = _IC.DMIQuickCalc.QuickCalcsHdr.Select($"ModNo={_modNo}", "RunSetDesc");

			foreach (var i in rows)
			{
				TypedDataSets.dsQuickCalc.QuickCalcsHdrRow Hrow = (TypedDataSets.dsQuickCalc.QuickCalcsHdrRow)i;
				_qcHdr.ImportRow(Hrow);
			}

			// A module with no saved sets gets a "Temp Work" set numbered 1, seeded from the
			// module's interest settings, so a header row always exists for the lookups below.
			if (_qcHdr.Rows.Count == 0)
			{
				// The new header row stays in Added state, since only _qcDet is accepted later, so
				// the first save merges it into the shared table.
				_qcHdr.AddQuickCalcsHdrRow(
					_modNo, 1, "Temp Work", _runToDate, _RMNo, 0,
					_modrow.GattOn, _modrow.GattDT, _modrow.GattAmount, _modrow.GattMeth, _modrow.HotOn, _modrow.HotDT, _modrow.HotAmount, _modrow.HotMeth,
					_modrow.ResetHot, _modrow.Hot2DT, 2, 0, 0);
				_QCNo = 1;
			}
			if (_qcHdr.Rows.Count > 0)
			{
				// _LoadCombo blocks cmbSavedRuns_SelectedIndexChanged while the data source is
				// bound, so binding does not act as a user switch of run set.
				_LoadCombo = true;
				cmbSavedRuns.DataSource = _qcHdr;
				cmbSavedRuns.DisplayMember = "RunSetDesc";
				cmbSavedRuns.ValueMember = "QCNo";
				_LoadCombo = false;
				// When no set was kept, the first header in description order is chosen. Otherwise
				// the kept number is selected again.
				if (_QCNo == 0)
				{
					cmbSavedRuns.SelectedIndex = 0;
					_QCNo = (int)cmbSavedRuns.SelectedValue;
				}
				else
				{
					cmbSavedRuns.SelectedValue = _QCNo;
				}
			}

			this._runToDate = this._qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunToDT;
			this.ddbRunToDate.IntDateYYYYMMDD = this._runToDate;

			// The header's saved method replaces the jurisdiction default that SetRunMeths
			// selected.
			this.cmbRunMethod.SelectedValue = this._qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunMeth;

			// In Load mode the current set's detail rows are copied into _qcDet while the change
			// handlers are off.
			LoadSpreads("", DataMode.Load);
			// The rows just copied in are accepted so the first user edit is the first change seen
			// by GetChanges.
			_qcDet.AcceptChanges();
			btnTransSave.Enabled = false;
			return true;
		}


		enum DataMode
		{
			Edit,
			Load
		}

		/// <summary>
		/// Rebuilds both grids from nothing. filterString is appended straight after the ModNo
		/// expression, so it must begin with an operator such as " and ", and every caller here
		/// passes "". Rows are projected with LINQ into plain tables, sorted by the remembered
		/// column and merged into the typed tables the grids are bound to. Columns are then sized,
		/// labelled, typed, locked and tinted.
		/// </summary>
		private void LoadSpreads(string filterString, DataMode dm)
		{
			// In Load mode the change handlers come off while rows are copied into _qcDet, so
			// reloading a saved set does not enable Save or clear results. They are put back at
			// the end of this method.
			if (dm == DataMode.Load)
			{
				this._qcDet.TableNewRow -= new DataTableNewRowEventHandler(_qcDet_TableNewRow);
				this._qcDet.RowDeleted -= new DataRowChangeEventHandler(_qcDet_RowDeleted);
				this._qcDet.RowChanged -= new DataRowChangeEventHandler(_qcDet_RowChanged);
			}


			// Both bound tables are cleared in place rather than replaced, so the grids keep their
			// data sources and only the rows change.
			_txnSelected.Clear();
			_txnSelect.Clear();

			_txntable = new TypedDataSets.dsModule.TranscriptDataTable();

			// Each row is copied into _txntable or skipped according to _tranFilter. Only the
			// upper grid and Add All depend on this filtered table.
			foreach (var i in _IC.DMIModule.Transcript.Select($"ModNo={_modNo}" + filterString))
			{
				TypedDataSets.dsModule.TranscriptRow tTxRow = (TypedDataSets.dsModule.TranscriptRow)i;
				// Filter 2 keeps rows not added to the transcript, 3 keeps rows not excluded, 4
				// also keeps excluded rows with codes 901 or 902, and 5 keeps tax transaction
				// codes. Any other value keeps all rows.
				if (_tranFilter == 2)
				{
					if (tTxRow.Added == 0)
					{
						_txntable.ImportRow(tTxRow);
					}
				}
				else if (_tranFilter == 3)
				{
					if (tTxRow.Excluded == 0)
					{
						_txntable.ImportRow(tTxRow);
					}
				}
				else if (_tranFilter == 4)
				{
					if (tTxRow.Excluded == 0 || (tTxRow.ExcludeCD == 901 || tTxRow.ExcludeCD == 902))
					{
						_txntable.ImportRow(tTxRow);
					}
				}
				else if (_tranFilter == 5)
				{
					if (_ind.TaxTransCodes.Contains(tTxRow.TranCD))
					{
						_txntable.ImportRow(tTxRow);
					}
				}
				else
				{
					_txntable.ImportRow(tTxRow);
				}
			}
			if (dm == DataMode.Load)
			{
				foreach (var i in _IC.DMIQuickCalc.QuickCalcsDet.Select($"ModNo={_modNo} and QCNo = {_QCNo}"))
				{
					TypedDataSets.dsQuickCalc.QuickCalcsDetRow tQcRow = (TypedDataSets.dsQuickCalc.QuickCalcsDetRow)i;

					// Each row is built with NewQuickCalcsDetRow and then added, so it enters
					// _qcDet in Added state. Callers that need a clean state, such as LoadModule
					// and the set switch, accept changes afterwards.
					TypedDataSets.dsQuickCalc.QuickCalcsDetRow tRow = _qcDet.NewQuickCalcsDetRow();
					tRow.ModNo = tQcRow.ModNo;
					tRow.QCNo = tQcRow.QCNo;
					tRow.TxnNo = tQcRow.TxnNo;
					tRow.ExclCD = tQcRow.ExclCD;
					tRow.AdjDT = tQcRow.AdjDT;
					tRow.SuspDT = tQcRow.SuspDT;
					tRow.Include = tQcRow.Include;
					tRow.Override = tQcRow.Override;

					_qcDet.AddQuickCalcsDetRow(tRow);
				}
			}

			// With no live detail rows, every filtered transcript row is offered in the upper
			// grid. Otherwise only those not yet in the run set are offered.
			if (_qcDet.Where(r=>r.RowState!=DataRowState.Detached && r.RowState!=DataRowState.Deleted)
				.Any())
			{ 
				// Deleted rows are left out, so a transaction removed from the run set shows again
				// in the upper grid.
				var liveRows = _qcDet.Where(r => r.RowState != DataRowState.Deleted).Select(r => r.TxnNo).ToList();

				var qcSelect =
					from txnrow in _txntable
					where !liveRows.Contains(txnrow.TxnNo)
					select new
					{
						txnrow.ModNo,
						txnrow.TxnNo,
						txnrow.RefNo,
						txnrow.TranCD,
						TranCodeDesc = txnrow.TranCD > 0 ? DataUtil.TranCodeFiter(txnrow.TranCD).sDesc : "",
						TxnDT = DataUtil.IntDateToDateTime(txnrow.TxnDT),
						txnrow.TxnAMT,
						SuspDT = DataUtil.IntDateToDateTime(txnrow.SuspDT),
						AdjDT = DataUtil.IntDateToDateTime(txnrow.AdjDT)
					};
				DataTable txnData = new DataTable();

				using (LinqHelper ltd = new LinqHelper())
				{
					txnData = ltd.LINQToDataTable(qcSelect);
				}

				if (txnData.Rows.Count > 0)
				{
					// The remembered index is looked up in the converted table. The default index
					// 2 picks the third projected field, RefNo, ascending unless a header click
					// reversed the direction.
					var tSortCol = txnData.Columns[_QcTxnSortCol].ColumnName;

					// The DataView sorts the rows, ToTable copies them in that order, and Merge
					// adds them to the emptied typed table. Merge matches columns by name, so the
					// projected names must match the typed table's columns.
					_txnSelect.Merge(new DataView(txnData, "", tSortCol + (sort_asc2 == true ? " asc" : " desc"), DataViewRowState.CurrentRows).ToTable());
				}
				else
				{
					_txnSelect.Merge(txnData);
				}

				// The copy is accepted so that rows marked deleted drop out before the join.
				// Reading fields of a deleted row would throw.
				TypedDataSets.dsQuickCalc.QuickCalcsDetDataTable dtTmp = new TypedDataSets.dsQuickCalc.QuickCalcsDetDataTable();
				dtTmp.Merge(_qcDet);
				dtTmp.AcceptChanges();

				// The join runs over the whole shared transcript, not _txntable, so the filter
				// narrows only the upper grid and never hides rows already in the set. Rows are
				// ordered by RefNo before the user's sort is applied.
				var selectResults =
				from txnrow in _IC.DMIModule.Transcript
				from qctxn in dtTmp
				where txnrow.ModNo == qctxn.ModNo && txnrow.TxnNo == qctxn.TxnNo
				orderby txnrow.RefNo
				select new
				{
					qctxn.ModNo,
					qctxn.QCNo,
					qctxn.TxnNo,
					txnrow.RefNo,
					txnrow.TranCD,
					TranCodeDesc = txnrow.TranCD > 0 ? DataUtil.TranCodeFiter(txnrow.TranCD).sDesc : "",
					TxnDT = DataUtil.IntDateToDateTime(txnrow.TxnDT),
					txnrow.TxnAMT,
					ExclCD = (qctxn.Override == 1) ? qctxn.ExclCD : txnrow.ExcludeCD,
					SuspDT = (qctxn.Override == 1) ? DataUtil.IntDateToDateTime(qctxn.SuspDT) : DataUtil.IntDateToDateTime(txnrow.SuspDT),
					AdjDT = (qctxn.Override == 1) ? DataUtil.IntDateToDateTime(qctxn.AdjDT) : DataUtil.IntDateToDateTime(txnrow.AdjDT),
					Include = UpdateExclude(txnrow.ExcludeCD, txnrow.Excluded, qctxn.ExclCD, qctxn.Include, qctxn.Override),
					Override = (qctxn.Override == 1 ? 1 : 0) != 0
				};

				DataTable data = new DataTable();
			
				using (LinqHelper topLinqDataTable = new LinqHelper())
				{
					data = topLinqDataTable.LINQToDataTable(selectResults);
				}

				if (data.Rows.Count > 0)
				{
					// The default index 3 picks RefNo in the lower projection, which keeps the
					// join's order unless a header was clicked.
					var tQCSortCol = data.Columns[_tranSortCol].ColumnName;

					_txnSelected.Merge(new DataView(data, "", tQCSortCol + (sort_asc1 == true ? " asc" : " desc"), DataViewRowState.CurrentRows).ToTable());
				}
				else
				{
					_txnSelected.Merge(data);
				}
			}

			else
			{
				// With no live detail rows the lower grid stays empty and every filtered
				// transcript row is offered above. Dates of 0 or less become DateTime.MinValue,
				// and a code of exactly 0 shows blank.
				var posbTrans = from txnrow in this._txntable
								select new
								{
									ModNo = txnrow.ModNo,
									TxnNo = txnrow.TxnNo,
									RefNo = txnrow.RefNo,
									TranCD = txnrow.TranCD,
									TranCodeDesc = txnrow.TranCD == 0 ? "" : DataUtil.TranCodeFiter(txnrow.TranCD).sDesc,
									TxnDT = txnrow.TxnDT > 0 ? DataUtil.IntDateToDateTime(txnrow.TxnDT) : DateTime.MinValue,
									TxnAMT = txnrow.TxnAMT,
									SuspDT = txnrow.SuspDT > 0 ? DataUtil.IntDateToDateTime(txnrow.SuspDT) : DateTime.MinValue,
									AdjDT = txnrow.AdjDT > 0 ? DataUtil.IntDateToDateTime(txnrow.AdjDT) : DateTime.MinValue
								};
								
				DataTable data = new DataTable();

				using (LinqHelper topLinqDataTable = new LinqHelper())
				{
					data = topLinqDataTable.LINQToDataTable(posbTrans);
				}

				if (data.Rows.Count > 0)
				{
					var tSortCol = data.Columns[_QcTxnSortCol].ColumnName;

					_txnSelect.Merge(new DataView(data, "", tSortCol + (sort_asc2 == true ? " asc" : " desc"), DataViewRowState.CurrentRows).ToTable());
				}
				else
				{
					_txnSelected.Merge(data);
				}
			}

			// Both bound tables are accepted, so their rows start Unchanged before display.
			_txnSelected.AcceptChanges();
			_txnSelect.AcceptChanges();
			// The data source is assigned only on the first call. Later calls refill the same
			// table object.
			if (GridQCTrans.DataSource == null)
			{
				this.GridQCTrans.DataSource = _txnSelect;
			}


			// Hidden key columns (module and transaction number) stay in the data source, so
			// selection handlers can read them by index.
			GridQCTrans_Sheet1.Columns[0].Width = 0;
			GridQCTrans_Sheet1.Columns[1].Width = 0;
			GridQCTrans_Sheet1.Columns[0].Visible = false;
			GridQCTrans_Sheet1.Columns[1].Visible = false;
			// Widths come from the main form's stored settings. GridQCTrans_ColumnWidthChanged
			// writes those settings, so a resized column keeps its width across reloads.
			GridQCTrans_Sheet1.Columns[2].Width = _IC.MainFrm.SH.TopQCGrid.Ref;
			GridQCTrans_Sheet1.Columns[3].Width = _IC.MainFrm.SH.TopQCGrid.TC;
			GridQCTrans_Sheet1.Columns[4].Width = _IC.MainFrm.SH.TopQCGrid.TD;
			GridQCTrans_Sheet1.Columns[5].Width = _IC.MainFrm.SH.TopQCGrid.TDT;
			GridQCTrans_Sheet1.Columns[6].Width = _IC.MainFrm.SH.TopQCGrid.TA;
			GridQCTrans_Sheet1.Columns[8].Width = _IC.MainFrm.SH.TopQCGrid.AD;
			GridQCTrans_Sheet1.Columns[7].Width = _IC.MainFrm.SH.TopQCGrid.SD;


			GridQCTrans_Sheet1.Columns[2].Label = "Ref";
			GridQCTrans_Sheet1.Columns[3].Label = "Code";
			GridQCTrans_Sheet1.Columns[4].Label = "Description";
			GridQCTrans_Sheet1.Columns[5].Label = "Date";
			GridQCTrans_Sheet1.Columns[6].Label = "Amount";
			GridQCTrans_Sheet1.Columns[8].Label = "Adj/End";
			GridQCTrans_Sheet1.Columns[7].Label = "Susp Start";

			GridQCTrans_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Center;
			GridQCTrans_Sheet1.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Center;
			GridQCTrans_Sheet1.Columns[4].Label = "Description";
			GridQCTrans_Sheet1.Columns[5].HorizontalAlignment = CellHorizontalAlignment.Center;
            // One date cell type is created per rebuild and shared by the date columns of both
            // grids. Its dateError and dateChange events feed _dateError and ctdt_dateChange.
            IxdaRix.DMIDateTimeCellType ctdt;
            ctdt = new IxdaRix.DMIDateTimeCellType();
			ctdt.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
			ctdt.dateError += new IxdaRix.DMIDateTimeCellType.DateErrorDlgt(ctdt_dateError);
			ctdt.dateChange += new IxdaRix.DMIDateTimeCellType.DateChangeDlgt(ctdt_dateChange);
			// Feature number 102 or 104 switches the date cells to four-digit years. Without
			// either, two-digit years are shown and entered.
			if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
			{
				ctdt.UserDefinedFormat = "MM/dd/yyyy";
				ctdt.ShortYear = false;
			}
			else
			{
				ctdt.UserDefinedFormat = "MM/dd/yy";
				ctdt.ShortYear = true;
			}
			// Amounts show comma separators and a leading minus in red. The cell accepts values
			// from -9.999999999999E+10 to 9.999999999999E+10.
			FarPoint.Win.Spread.CellType.NumberCellType ctn;
			ctn = new FarPoint.Win.Spread.CellType.NumberCellType();
			ctn.NegativeRed = true;
			ctn.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.LeadingMinus;
			ctn.MaximumValue = 9.999999999999E+10;
			ctn.MinimumValue = -9.999999999999E+10;
			ctn.Separator = ",";
			ctn.ShowSeparator = true;
			GridQCTrans_Sheet1.Columns[6].CellType = ctn;
			GridQCTrans_Sheet1.Columns[8].CellType = ctdt;
			GridQCTrans_Sheet1.Columns[7].CellType = ctdt;
			GridQCTrans_Sheet1.Columns[8].HorizontalAlignment = CellHorizontalAlignment.Center;
			GridQCTrans_Sheet1.Columns[7].HorizontalAlignment = CellHorizontalAlignment.Center;
			// Row17sizer is a designer label used only as a size reference. Its width (20) sets
			// the header height and its height (18) sets each row height.
			GridQCTrans_Sheet1.ColumnHeader.Rows[0].Height = Row17sizer.Width;

			foreach (FarPoint.Win.Spread.Row cr in (System.Collections.IEnumerable)GridQCTrans_Sheet1.Rows)
			{
				cr.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;

				if (GridQCTrans_Sheet1.Cells[cr.Index, 5].Value != null)
				{
					// Missing dates were projected as DateTime.MinValue, so such cells are blanked
					// here rather than shown as year 1.
					DateTime tmpTranDT = DateTime.Parse(GridQCTrans_Sheet1.Cells[cr.Index, 5].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
					if (tmpTranDT.Equals(DateTime.MinValue))
					{
						GridQCTrans_Sheet1.Cells[cr.Index, 5].Value = null;
					}
				}
				if (GridQCTrans_Sheet1.Cells[cr.Index, 8].Value != null)
				{
					DateTime tmpAdjDt = DateTime.Parse(GridQCTrans_Sheet1.Cells[cr.Index, 8].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
					if (tmpAdjDt.Equals(DateTime.MinValue))
					{
						GridQCTrans_Sheet1.Cells[cr.Index, 8].Value = null;
					}
				}
				if (GridQCTrans_Sheet1.Cells[cr.Index, 7].Value != null)
				{
					DateTime tmpSuspDt = DateTime.Parse(GridQCTrans_Sheet1.Cells[cr.Index, 7].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
					if (tmpSuspDt.Equals(DateTime.MinValue))
					{
						GridQCTrans_Sheet1.Cells[cr.Index, 7].Value = null;
					}
				}

				// Each data row takes its height from the sizer label's height, so a change to
				// that label in the layout resizes every row.
				cr.Height = Row17sizer.Height;
			}
			GridQCTrans_Sheet1.Protect = true;


			if (GridTrans.DataSource == null)
			{
				this.GridTrans.DataSource = _txnSelected;
			}
			// Columns 0 to 2 (ModNo, QCNo, TxnNo) and column 8 (_EC) are hidden but kept. Handlers
			// read the module from column 0 and the transaction from column 2, and write the
			// numeric exclusion code to column 8.
			GridTrans_Sheet1.Columns[0].Width = 0;
			GridTrans_Sheet1.Columns[1].Width = 0;
			GridTrans_Sheet1.Columns[2].Width = 0;
			GridTrans_Sheet1.Columns[0].Visible = false;
			GridTrans_Sheet1.Columns[1].Visible = false;
			GridTrans_Sheet1.Columns[2].Visible = false;
			GridTrans_Sheet1.Columns[3].Width = _IC.MainFrm.SH.BotQCGrid.Sref;
			GridTrans_Sheet1.Columns[4].Width = _IC.MainFrm.SH.BotQCGrid.Stc;
			GridTrans_Sheet1.Columns[5].Width = _IC.MainFrm.SH.BotQCGrid.Std;
			GridTrans_Sheet1.Columns[6].Width = _IC.MainFrm.SH.BotQCGrid.Stdt;
			GridTrans_Sheet1.Columns[7].Width = _IC.MainFrm.SH.BotQCGrid.Sta;
			GridTrans_Sheet1.Columns[8].Width = 0;

			GridTrans_Sheet1.Columns[8].Visible = false;
			// Column 9 is Susp Start (_ssd). It is used by number throughout this file, next to
			// the named _sad, _inc and _or.
			GridTrans_Sheet1.Columns[_sad].Width = _IC.MainFrm.SH.BotQCGrid.Sad;
			GridTrans_Sheet1.Columns[9].Width = _IC.MainFrm.SH.BotQCGrid.Ssd;
			GridTrans_Sheet1.Columns[_inc].Width = _IC.MainFrm.SH.BotQCGrid.Inc;
			GridTrans_Sheet1.Columns[_or].Width = _IC.MainFrm.SH.BotQCGrid.Or;

			GridTrans_Sheet1.Columns[3].Label = "Ref";
			GridTrans_Sheet1.Columns[4].Label = "Code";
			GridTrans_Sheet1.Columns[5].Label = "Description";
			GridTrans_Sheet1.Columns[6].Label = "Date";
			GridTrans_Sheet1.Columns[7].Label = "Amount";
			GridTrans_Sheet1.Columns[_sad].Label = "Adj/End";
			GridTrans_Sheet1.Columns[9].Label = "Susp Start";
			GridTrans_Sheet1.Columns[_inc].Label = "Excl";
			GridTrans_Sheet1.Columns[_or].Label = "Override";

			GridTrans_Sheet1.Columns[3].BackColor = Color.LightGray;
			GridTrans_Sheet1.Columns[4].BackColor = Color.LightGray;
			GridTrans_Sheet1.Columns[5].BackColor = Color.LightGray;
			GridTrans_Sheet1.Columns[6].BackColor = Color.LightGray;
			GridTrans_Sheet1.Columns[7].BackColor = Color.LightGray;
			GridTrans_Sheet1.Columns[_or].BackColor = Color.LightGray;

			// With Protect on, only the cells unlocked in the loop below accept edits.
			GridTrans_Sheet1.Protect = true;

			GridTrans_Sheet1.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Center;
			GridTrans_Sheet1.Columns[4].HorizontalAlignment = CellHorizontalAlignment.Center;
			GridTrans_Sheet1.Columns[5].Label = "Description";
			GridTrans_Sheet1.Columns[6].HorizontalAlignment = CellHorizontalAlignment.Center;
			// Both grids use the same number and date cell type instances.
			GridTrans_Sheet1.Columns[7].CellType = ctn;
			GridTrans_Sheet1.Columns[_sad].CellType = ctdt;
			GridTrans_Sheet1.Columns[9].CellType = ctdt;
			GridTrans_Sheet1.Columns[_sad].HorizontalAlignment = CellHorizontalAlignment.Center;
			GridTrans_Sheet1.Columns[9].HorizontalAlignment = CellHorizontalAlignment.Center;
			GridTrans_Sheet1.Columns[_inc].HorizontalAlignment = CellHorizontalAlignment.Center;
			GridTrans_Sheet1.Columns[_or].HorizontalAlignment = CellHorizontalAlignment.Center;
			GridTrans_Sheet1.ColumnHeader.Rows[0].Height = Row17sizer.Width;

			foreach (FarPoint.Win.Spread.Row cr in (System.Collections.IEnumerable)GridTrans_Sheet1.Rows)
			{
				cr.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
				if (GridTrans_Sheet1.Cells[cr.Index, 6].Value != null)
				{
					DateTime tmpTranDT = DateTime.Parse(GridTrans_Sheet1.Cells[cr.Index, 6].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
					if (tmpTranDT.Equals(DateTime.MinValue))
					{
						GridTrans_Sheet1.Cells[cr.Index, 6].Value = null;
					}
				}
				if (GridTrans_Sheet1.Cells[cr.Index, _sad].Value != null)
				{
					DateTime tmpAdj = DateTime.Parse(GridTrans_Sheet1.Cells[cr.Index, _sad].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
					if (tmpAdj.Equals(DateTime.MinValue))
					{
						GridTrans_Sheet1.Cells[cr.Index, _sad].Value = null;
					}
				}
				if (GridTrans_Sheet1.Cells[cr.Index, 9].Value != null)
				{
					DateTime tmpSusp = DateTime.Parse(GridTrans_Sheet1.Cells[cr.Index, 9].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
					if (tmpSusp.Equals(DateTime.MinValue))
					{
						GridTrans_Sheet1.Cells[cr.Index, 9].Value = null;
					}
				}
				// The whole row is locked first and then only Adj/End, Susp Start, Excl and
				// Override are unlocked. These are the only run-set values the user may change.
				GridTrans_Sheet1.Rows[cr.Index].Locked = true;
				GridTrans_Sheet1.Cells[cr.Index, _sad].Locked = false;
				GridTrans_Sheet1.Cells[cr.Index, 9].Locked = false;
				GridTrans_Sheet1.Cells[cr.Index, _inc].Locked = false;
				GridTrans_Sheet1.Cells[cr.Index, _or].Locked = false;
				cr.Height = Row17sizer.Height;
				// Overridden cells that differ from the transcript are tinted Cornsilk. The same
				// comparison runs in GridTrans_EnterCell and GridTrans_Change and must stay in
				// step with it.
				if ((bool)GridTrans_Sheet1.Cells[cr.Index, _or].Value)
				{
					// Column 0 gives the module number (ipostxn) and column 2 the transaction
					// number (ipostxrf). Together they form the transcript key.
					int ipostxn = (int)GridTrans_Sheet1.Cells[cr.Index, 0].Value;
					int ipostxrf = (int)GridTrans_Sheet1.Cells[cr.Index, 2].Value;
					object adbj = GridTrans_Sheet1.Cells[cr.Index, _sad].Value;
					// A blank date counts as 0, the transcript's empty value. For example, a blank
					// Adj/End cell against a transcript AdjDT of 0 is not tinted.
					int iadbjval = (adbj != null) ? DataUtil.DateTimeToIntDate((DateTime)adbj) : 0;
					if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).AdjDT != iadbjval)
					{
						GridTrans_Sheet1.Cells[cr.Index, _sad].BackColor = Color.Cornsilk;
					}
					object sbj = GridTrans_Sheet1.Cells[cr.Index, 9].Value;
					int isbjval = (sbj != null) ? DataUtil.DateTimeToIntDate((DateTime)sbj) : 0;
					if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).SuspDT != isbjval)
					{
						GridTrans_Sheet1.Cells[cr.Index, 9].BackColor = Color.Cornsilk;
					}
					object exccd = GridTrans_Sheet1.Cells[cr.Index, _inc].Value;
					string exccdTxt = (exccd != null) ? exccd.ToString().Trim() : "";
					// Each letter is compared with what the transcript holds: O with code 902, D
					// with 901, P with 903, E with Excluded 1, and blank or any other letter with
					// Excluded 0. A mismatch means the override changed the value.
					switch (exccdTxt)
					{
						case "O":
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).ExcludeCD != 902)
							{
								GridTrans_Sheet1.Cells[cr.Index, _inc].BackColor = Color.Cornsilk;
							}
							break;
						case "D":
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).ExcludeCD != 901)
							{
								GridTrans_Sheet1.Cells[cr.Index, _inc].BackColor = Color.Cornsilk;
							}
							break;
						case "P":
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).ExcludeCD != 903)
							{
								GridTrans_Sheet1.Cells[cr.Index, _inc].BackColor = Color.Cornsilk;
							}
							break;
						case "E":
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).Excluded != 1)
							{
								GridTrans_Sheet1.Cells[cr.Index, _inc].BackColor = Color.Cornsilk;
							}
							break;
						default:
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).Excluded != 0)
							{
								GridTrans_Sheet1.Cells[cr.Index, _inc].BackColor = Color.Cornsilk;
							}
							break;
					}
				}
			}
			// Selections are not carried across a rebuild, so Add and Remove stay off until the
			// next SelectionChanged turns them on.
			btnAdd.Enabled = false;
			btnRemove.Enabled = false;
			// The handlers are re-attached only in Load mode, because only Load mode removed them.
			// Edit mode leaves them attached throughout.
			if (dm == DataMode.Load)
			{
				this._qcDet.TableNewRow += new DataTableNewRowEventHandler(_qcDet_TableNewRow);
				this._qcDet.RowDeleted += new DataRowChangeEventHandler(_qcDet_RowDeleted);
				this._qcDet.RowChanged += new DataRowChangeEventHandler(_qcDet_RowChanged);
			}
		}

		/// <summary>
		/// Process is enabled only while the set has rows. Focus goes to the set when it has rows,
		/// otherwise to the upper grid.
		/// </summary>
		public void SetSpeadFocus()
		{
			if (_txnSelected.Count > 0)
			{
				btnProcess.Enabled = true;
				this.GridTrans.Focus();
			}
			else
			{
				btnProcess.Enabled = false;
                GridQCTrans.Focus();
			}
		}

		/// <summary>
		/// Runs after a date cell edit. A changed Adj/End or Susp Start marks the row overridden,
		/// enables Save, clears results and tints the cell if it now differs from the transcript.
		/// SaveRunSetPre then copies the row into _qcDet.
		/// </summary>
		private void ctdt_dateChange()
		{
			int ipostxn = (int)GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, 0].Value;
			int ipostxrf = (int)GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, 2].Value;

			if ((GridTrans_Sheet1.ActiveColumnIndex == _sad) && (preAdjVal != GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, _sad].Value))
			{
				GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, _or].Value = true;
				btnTransSave.Enabled = true;
				ClearResults();
				object adbj = GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, _sad].Value;
				int iadbjval = (adbj != null) ? DataUtil.DateTimeToIntDate((DateTime)adbj) : 0;
				if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).AdjDT != iadbjval)
				{
					this.GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, _sad].BackColor = Color.Cornsilk;
				}
			}
			// Column 9 is Susp Start. The same steps apply, checked against the transcript's
			// SuspDT.
			if ((GridTrans_Sheet1.ActiveColumnIndex == 9) && (preSuspVal != GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, 9].Value))
			{
				GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, _or].Value = true;
				btnTransSave.Enabled = true;
				ClearResults();
				object sbj = GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, 9].Value;
				int isbjval = (sbj != null) ? DataUtil.DateTimeToIntDate((DateTime)sbj) : 0;
				if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).SuspDT != isbjval)
				{
					this.GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, 9].BackColor = Color.Cornsilk;
				}
			}
			SaveRunSetPre();
		}

		/// <summary>
		/// GridTrans_LeaveCell_1 reads this flag on the next leave, keeps focus in the cell and
		/// resets the flag.
		/// </summary>
		private void ctdt_dateError(bool Error)
		{
			_dateError = Error;
		}

		/// <summary>
		/// Codes 1 to 5 here are the values LoadSpreads tests. Code 1 falls into its keep-all
		/// branch. _loading is saved and restored, not just cleared, so a caller that is already
		/// loading stays guarded.
		/// </summary>
		private void LoadTranFilterCombo()
		{
			bool oldLoading = _loading;
			_loading = true;
			DataTable dtTF = new DataTable("TF");
			dtTF.Columns.Add("Code", typeof(int));
			dtTF.Columns.Add("Description", typeof(string));
			dtTF.Rows.Add(new object[] { 1, "Show All" });
			dtTF.Rows.Add(new object[] { 2, "Original Only" });
			dtTF.Rows.Add(new object[] { 3, "Included Only" });
			dtTF.Rows.Add(new object[] { 4, "Included & Interest" });
			dtTF.Rows.Add(new object[] { 5, "Tax Only" });
			dtTF.AcceptChanges();
			// Binding fires SelectedIndexChanged, and _loading makes
			// cmbTransFilter_SelectedIndexChanged return without rebuilding the grids.
			cmbTransFilter.DataSource = dtTF;
			cmbTransFilter.ValueMember = "Code";
			cmbTransFilter.DisplayMember = "Description";

			cmbTransFilter.SelectedValue = _tranFilter;
			_loading = oldLoading;
			ddbRunToDate.GotFocus += new EventHandler(ddbRunToDate_GotFocus);
		}

		/// <summary>
		/// Only a modified row enables Save here. Added rows are handled by TableNewRow.
		/// </summary>
		private void _qcDet_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			if (e.Row.RowState == DataRowState.Modified)
			{
				btnTransSave.Enabled = true;
			}
			ClearResults();
		}
		/// <summary>
		/// Any deletion, from Remove, Remove All or deleting a set, enables Save.
		/// </summary>
		private void _qcDet_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			btnTransSave.Enabled = true;
			ClearResults();
		}
		/// <summary>
		/// TableNewRow fires when a new row object is created for _qcDet, so rows added by Add and
		/// Add All pass through here.
		/// </summary>
		private void _qcDet_TableNewRow(object sender, DataTableNewRowEventArgs e)
		{
			btnTransSave.Enabled = true;
			ClearResults();
		}

		/// <summary>
		/// Rebuilds the run-method list for _jurCD, which LoadModule sets first. _loading stops
		/// cmbRunMethod_SelectedValueChanged from treating the rebind as a user choice. The combo
		/// ends on the jurisdiction default, which LoadModule then replaces with the header's
		/// method.
		/// </summary>
		public void SetRunMeths()
		{
			_loading = true;
			_RMNo = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).RMNo;
			if (_runMethSel != null)
			{
				_runMethSel.Dispose();
			}
			_runMethSel = new TypedDataSets.dsRunMethods.DecRunMethDataTable();
			var federal = (_jurCD == 1 || _jurCD == 2);
			foreach (var row in _runMeths)
			{
				if (federal)
				{
					// Federal jurisdictions (1 or 2) get the jurisdiction default plus methods 1
					// to 1999, minus the listed numbers. With _inc and _or at 11 and 12, that list
					// is 11 through 15.
					if (row.RMNo == _RMNo ||
					   (DataUtil.Between(row.RMNo, 1, 1999) && !InList(row.RMNo, new int[] { _inc, _or, 13, 14, 15 })))
						_runMethSel.ImportRow(row);
				}
				else
				{
					// Other jurisdictions get the default, methods 2000 to 3999, and the same
					// listed numbers, which the federal branch excludes.
					if (row.RMNo == _RMNo ||
					   DataUtil.Between(row.RMNo, 2000, 3999) ||
					  InList(row.RMNo, new[] { _inc, _or, 13, 14, 15 }))
						_runMethSel.ImportRow(row);
				}
			}
			_runMethSel.AcceptChanges();
			// The data source is cleared first so the combo fully rebinds to the new table.
			cmbRunMethod.DataSource = null;
			cmbRunMethod.DataSource = _runMethSel;
			cmbRunMethod.DisplayMember = "sDesc";
			cmbRunMethod.ValueMember = "RMNo";
			cmbRunMethod.SelectedValue = _RMNo;
			_loading = false;
		}

		private bool InList(int item, int[] list)
		{
			return list.Contains(item);
		}

		private void ddbRunToDate_GotFocus(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Checks a masked "MM/dd/yyyy" string. It returns 0 when blank, -1 when invalid, and
		/// otherwise yyyymmdd, e.g. "03/15/2021" gives 20210315. Years before 1950 count as
		/// invalid.
		/// </summary>
		public int CheckForValidDate(string mskDate)
		{
			var errCount = 0;
			var year = 0;
			var month = 0;
			var day = 0;

			// Any length other than 10 is an error, but a string that is blank once slashes are
			// removed still returns 0 below.
			if (mskDate.Length != 10)
			{
				errCount = 1;
			}

			// A blank masked entry such as "  /  /    " is 10 characters, so it passes the length
			// check. Once the slashes are removed it is blank and returns 0.
			string _mskDate = mskDate.Replace("/", "");
			if (_mskDate.Trim().Length == 0)
			{
				return 0;
			}
			if (errCount == 0)
			{
				try
				{
					// Positions follow MM/dd/yyyy: month at 0, day at 3, year at 6. Non-digits
					// make int.Parse throw, and the catch returns -1.
					year = int.Parse(mskDate.Substring(6, 4));
					month = int.Parse(mskDate.Substring(0, 2));
					day = int.Parse(mskDate.Substring(3, 2));
					if (year < 1950)
					{
						errCount = 1;
					}
					else if (month < 1 || month > 12)
					{
						errCount = 1;
					}
					else if (day < 1 || day > 31)
					{
						errCount = 1;
					}
					else if ((month == 4 || month == 6 || month == 9 || month == 11))
					{
						if (day > 30)
						{
							errCount = 1;
						}
					}
					else if (month == 2)
					{
						// February allows 29 only in leap years. For example, "02/29/2020" gives
						// 20200229 and "02/29/2021" gives -1.
						if (System.DateTime.IsLeapYear(year) && day > 29)
						{
							errCount = 1;
						}
						else if (!System.DateTime.IsLeapYear(year) && day > 28)
						{
							errCount = 1;
						}
					}
				}
				catch
				{
					errCount = 1;
				}
			}
			if (errCount == 1)
			{
				return -1;
			}

			return year * 10000 + month * 100 + day;
		}

		/// <summary>
		/// Any change to the run set makes shown results stale. Process turns red, output tables
		/// are emptied, the prepared module is dropped and every result box shows dashes.
		/// </summary>
		public void ClearResults()
		{
			btnProcess.ForeColor = System.Drawing.Color.Red;
			// The shared output tables are cleared in place, so anything bound to them empties as
			// well.
			if (_IC != null && _IC.RunCompsOut != null)
			{
				_IC.RunCompsOut.Clear();
			}
			if (_IC != null && _IC.RunCompsPrimaryOut != null)
			{
				_IC.RunCompsPrimaryOut.Clear();
			}
			// Lets the cleared boxes and button colour repaint before the caller continues.
			System.Windows.Forms.Application.DoEvents();
			_processed = false;
			if (_qcModule != null)
			{
				_qcModule = null;
			}
			txtComputedDefInt.Text = "--------------------";
			txtTranscriptDefInt.Text = "--------------------";
			txtDefIntAdjustment.Text = "--------------------";
			txtComputedOvrInt.Text = "--------------------";
			txtTranscriptOvrInt.Text = "--------------------";
			txtOvrIntAdjustment.Text = "--------------------";
			txtPrincipal.Text = "--------------------";
			txtResult.Text = "--------------------";
			txtComputedDefInt.ForeColor = Color.Black;
			txtTranscriptDefInt.ForeColor = Color.Black;
			txtDefIntAdjustment.ForeColor = Color.Black;
			txtComputedOvrInt.ForeColor = Color.Black;
			txtTranscriptOvrInt.ForeColor = Color.Black;
			txtOvrIntAdjustment.ForeColor = Color.Black;
			txtPrincipal.ForeColor = Color.Black;
			txtResult.ForeColor = Color.Black;
		}

		/// <summary>
		/// Negative amounts are shown in parentheses in red, e.g. -1234.5 gives "(1,234.50)". A
		/// whole-dollar value (text ending ".00") is always black.
		/// </summary>
		private void FormatAmountsInTextBox(object oTextBox, double value)
		{
			TextBox TextBox = (TextBox)oTextBox;

			double dblValue = Math.Abs(value);
			// The format always keeps two decimals and at least one integer digit. For example,
			// 0.5 becomes "0.50", and 1234567.891 becomes "1,234,567.89".
			string strValue = dblValue.ToString("#,###,###,##0.00");

			if (value < 0.00)
			{
				TextBox.Text = "(" + strValue + ")";
			}
			else
			{
				TextBox.Text = strValue;
			}
			TextBox.ForeColor = (value < 0.00) ? System.Drawing.Color.Red : System.Drawing.Color.Black;

			if (strValue.Substring((strValue.Length - 3)) == ".00")
			{
				TextBox.ForeColor = System.Drawing.Color.Black;
			}
		}

		private void cmbSavedRuns_DropDownClosed(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Collects distinct transaction numbers from all selected ranges of the upper grid. Add is
		/// enabled only when at least one is selected.
		/// </summary>
		private void GridQCTrans_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			FarPoint.Win.Spread.Model.CellRange[] sr;
			sr = GridQCTrans.ActiveSheet.GetSelections();
			selectQCtxn.Clear();
			foreach (FarPoint.Win.Spread.Model.CellRange r in sr)
			{
				for (int i = 0; i < r.RowCount; i++)
				{
					// A row covered by two selected ranges is added only once.
					if (!selectQCtxn.Contains((int)GridQCTrans.ActiveSheet.Cells[r.Row + i, QCtxnNoCol].Value))
					{
						selectQCtxn.Add((int)GridQCTrans.ActiveSheet.Cells[r.Row + i, QCtxnNoCol].Value);
					}
				}
			}
			if (selectQCtxn.Count > 0)
			{
				this.btnAdd.Enabled = true;
			}
			else
			{
				this.btnAdd.Enabled = false;
			}
		}

		/// <summary>
		/// The last selected range is kept for the paste and drag-fill checks.
		/// </summary>
		private void GridTrans_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			_selRange = e.Range;
			FarPoint.Win.Spread.Model.CellRange[] sr;
			sr = GridTrans.ActiveSheet.GetSelections();
			selectTxn.Clear();
			foreach (FarPoint.Win.Spread.Model.CellRange r in sr)
			{
				for (int i = 0; i < r.RowCount; i++)
				{
					// Column 2 of the lower grid is TxnNo. Remove looks up detail rows by these
					// numbers.
					if (!selectTxn.Contains((int)GridTrans.ActiveSheet.Cells[r.Row + i, txnNoCol].Value))
					{
						selectTxn.Add((int)GridTrans.ActiveSheet.Cells[r.Row + i, txnNoCol].Value);
					}
				}
			}
			if (selectTxn.Count > 0)
			{
				this.btnRemove.Enabled = true;
			}
			else
			{
				this.btnRemove.Enabled = false;
			}

		}

		/// <summary>
		/// Pending grid edits are written to _qcDet first, because LoadSpreads rebuilds the lower
		/// grid from _qcDet.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			SaveRunSetPre();

			foreach (int sel in selectQCtxn)
			{
				// New detail rows start from the transcript's code and dates, with Include 1 and
				// Override 0.
				var newRow = _txntable.Where(txtrow => txtrow.ModNo == _modNo && txtrow.TxnNo == sel)
					.Select(txtrow => new
						{
							txtrow.ModNo,
							QCNo = _QCNo,
							txtrow.TxnNo,
							txtrow.ExcludeCD,
							txtrow.SuspDT,
							txtrow.AdjDT,
							Include = 1,
							Override=0

				}).ElementAt(0);
				// Each addition raises TableNewRow, which enables Save and clears results.
				_qcDet.AddQuickCalcsDetRow(newRow.ModNo, newRow.QCNo, newRow.TxnNo, newRow.ExcludeCD, newRow.AdjDT, newRow.SuspDT, newRow.Include, newRow.Override);
			}
			// Edit mode keeps the row handlers attached and rebuilds from _qcDet as it stands.
			LoadSpreads("", DataMode.Edit);
			if (selectQCtxn.Count > 0)
			{
				// Scrolls to the last transaction added, found by number in the rebuilt lower
				// grid.
				SetViewPort(selectQCtxn[selectQCtxn.Count - 1], true);
			}
			SetSpeadFocus();
		}

		/// <summary>
		/// With existing true, txn is a transaction number matched against column 2. With false, it
		/// is a row index: the view moves to that row, or to the last row when fewer rows remain
		/// after removal.
		/// </summary>
		private void SetViewPort(int txn, bool existing)
		{
			if (existing)
			{
				foreach (FarPoint.Win.Spread.Row c in (System.Collections.IEnumerable)GridTrans_Sheet1.Rows)
				{
					if (txn == (int)GridTrans_Sheet1.Cells[c.Index, 2].Value)
					{
						GridTrans.SetViewportTopRow(0, c.Index);
						this.GridTrans_Sheet1.ActiveRowIndex = c.Index;
						break;
					}
				}
			}
			else
			{
				bool chk = false;
				int lastRow = 0;
				int newTxn = txn;
				foreach (FarPoint.Win.Spread.Row c in (System.Collections.IEnumerable)GridTrans_Sheet1.Rows)
				{
					// The loop stops at the first row past the given index and shows that index.
					// For example, with rows 0 to 9 and index 4 it stops at row 5 and shows row 4.
					// With index 9, or any index beyond the end, the last row is used. An empty
					// grid leaves lastRow at 0.
					if (c.Index > newTxn)
					{
						int a = GridTrans.GetViewportBottomRow(0);
						GridTrans.SetViewportTopRow(0, newTxn);
						this.GridTrans_Sheet1.ActiveRowIndex = newTxn;
						chk = true;
						break;
					}
					lastRow = c.Index;
				}
				if (!chk)
				{
					GridTrans.SetViewportTopRow(0, lastRow);
					GridTrans_Sheet1.ActiveRowIndex = lastRow;
				}
			}
		}


		/// <summary>
		/// A detail row still in Added state leaves _qcDet at once when deleted. A loaded row stays
		/// in Deleted state until the save merges it.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			TypedDataSets.dsQuickCalc.QuickCalcsDetRow tmpDet;
			foreach (int sel in selectTxn)
			{
				tmpDet = _qcDet.FindByModNoQCNoTxnNo(_modNo, _QCNo, sel);
				tmpDet.Delete();
			}
			// The active row is taken before the reload, so the view can return near where the
			// removed rows were.
			int lastRow = GridTrans_Sheet1.ActiveRowIndex;
			SaveRunSetPre();
			LoadSpreads("", DataMode.Edit);
			if (selectTxn.Count > 0)
			{
				SetViewPort(lastRow, false);
			}
			SetSpeadFocus();
		}

		/// <summary>
		/// Adds every row currently offered above, so the filter in force decides which
		/// transactions join the set.
		/// </summary>
		private void btnAddAll_Click(object sender, System.EventArgs e)
		{
			SaveRunSetPre();
			foreach (TypedDataSets.QCTransData.TransSelectRow l in _txnSelect.Rows)
			{
				int thisTxn = l.TxnNo;
				var newRow = _txntable.Where(txtrow => txtrow.ModNo == _modNo && txtrow.TxnNo == thisTxn)
					.Select(txtrow => new
					{
						txtrow.ModNo,
						QCNo = _QCNo,
						txtrow.TxnNo,
						txtrow.ExcludeCD,
						txtrow.SuspDT,
						txtrow.AdjDT,
						Include = 1,
						Override = 0
					}).ElementAt(0);
				_qcDet.AddQuickCalcsDetRow(newRow.ModNo, newRow.QCNo, newRow.TxnNo, newRow.ExcludeCD, newRow.AdjDT, newRow.SuspDT, newRow.Include, newRow.Override);
			}
			LoadSpreads("", DataMode.Edit);
			SetSpeadFocus();
		}

		/// <summary>
		/// Deletes the detail row of every row shown in the lower grid, which empties the set.
		/// </summary>
		private void btnRemAll_Click(object sender, System.EventArgs e)
		{
			int thisTxn;
			foreach (TypedDataSets.QCTransData.TransSelectedRow l in _txnSelected.Rows)
			{
				thisTxn = l.TxnNo;
				TypedDataSets.dsQuickCalc.QuickCalcsDetRow tmpDet = _qcDet.FindByModNoQCNoTxnNo(_modNo, _QCNo, thisTxn);
				tmpDet.Delete();
			}
			SaveRunSetPre();
			LoadSpreads("", DataMode.Edit);
			SetSpeadFocus();
		}

		private void cmbTransFilter_DropDownClosed(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Grid values are copied into _qcDet and _qcHdr first, then validated. On failure nothing
		/// is merged and Save stays enabled.
		/// </summary>
		private void btnTransSave_Click(object sender, System.EventArgs e)
		{
			// The copy must come before validation, because UpdateBaseTbls checks the dates held
			// in _qcDet, not the grid.
			SaveRunSetFollowUp();
			bool bSaved = UpdateBaseTbls();
			if (!bSaved)
			{
				return;
			}

			// Raised only after validation and merge succeed. Turning Save off then marks the
			// control clean.
			SaveRunSet();
			btnTransSave.Enabled = false;
		}

		/// <summary>
		/// Detail rows whose transcript row no longer exists are deleted. Dates are checked only
		/// when a suspension start is set or the transaction has no date. Returns false, after a
		/// message, on the first bad row.
		/// </summary>
		public bool UpdateBaseTbls()
		{
			// Select() with no arguments returns a new array of current rows, so deleting rows
			// inside the loop does not upset the iteration.
			foreach (DataRow trow in _qcDet.Select())
			{
				TypedDataSets.dsQuickCalc.QuickCalcsDetRow Quickcalcrow = (TypedDataSets.dsQuickCalc.QuickCalcsDetRow)trow;
				if ((_IC.DMIModule.Transcript.FindByModNoTxnNo(Quickcalcrow.ModNo, Quickcalcrow.TxnNo) == null))
				{
					Quickcalcrow.Delete();
				}
				else if ((Quickcalcrow.SuspDT != 0 || _IC.DMIModule.Transcript.FindByModNoTxnNo(Quickcalcrow.ModNo, Quickcalcrow.TxnNo).TxnDT <= 0))
				{
					// Rule: a start date needs an end date, the end may not precede the start, and
					// the transaction must have a date.
					if (Quickcalcrow.AdjDT == 0 && Quickcalcrow.SuspDT > 0)
					{
						DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Ref number: " + _IC.DMIModule.Transcript.FindByModNoTxnNo(Quickcalcrow.ModNo, Quickcalcrow.TxnNo).RefNo + " has a Start Date with no End Date.  This must be corrected before saving.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return false;
					}

					// The dates are yyyymmdd integers, so numeric order is calendar order. For
					// example, an end of 20210301 with a start of 20210315 fails.
					if (Quickcalcrow.AdjDT < Quickcalcrow.SuspDT)
					{
						DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Ref number: " + _IC.DMIModule.Transcript.FindByModNoTxnNo(Quickcalcrow.ModNo, Quickcalcrow.TxnNo).RefNo + " has an End Date prior to Start Date.  This must be corrected before saving.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return false;
					}
					if ((_IC.DMIModule.Transcript.FindByModNoTxnNo(Quickcalcrow.ModNo, Quickcalcrow.TxnNo).TxnDT == 0))
					{
						DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Ref number: " + _IC.DMIModule.Transcript.FindByModNoTxnNo(Quickcalcrow.ModNo, Quickcalcrow.TxnNo).RefNo + " has no transaction date.   This must be corrected before saving.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return false;
					}
				}
			}

			// Only changed tables are merged into the application dataset. Local changes are then
			// accepted so Save state starts clean.
			if (_qcDet.GetChanges() != null)
			{
				// Merge matches rows by primary key, so local edits, additions and deletions
				// replace the matching shared rows.
				_IC.DMIQuickCalc.QuickCalcsDet.Merge(_qcDet);
			}
			if (_qcHdr.GetChanges() != null)
			{
				_IC.DMIQuickCalc.QuickCalcsHdr.Merge(_qcHdr);
			}
			_qcDet.AcceptChanges();
			_qcHdr.AcceptChanges();
			return true;
		}

		/// <summary>
		/// The prompt appears only while Save is on. With no unsaved edits, Cancel closes at once.
		/// </summary>
		private void btnTransCancel_Click(object sender, System.EventArgs e)
		{
			if (btnTransSave.Enabled)
			{
				DialogResult saveChanges = MessageBox.Show("All outstanding changes will be canceled. Continue?", "Cancel Changes", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
				if (saveChanges == DialogResult.Cancel)
				{
					return;
				}
			}
			// Cancel also discards any unsaved quick-calc changes in the application dataset
			// before closing.
			if (_IC.DMIQuickCalc.GetChanges() != null)
			{
				_IC.DMIQuickCalc.QuickCalcsHdr.RejectChanges();
				_IC.DMIQuickCalc.QuickCalcsDet.RejectChanges();
			}
			Close();
		}

		private void btnTransAddLine_Click(object sender, System.EventArgs e)
		{
			EditRunSet(QCRunSetEditMode.Add);
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			EditRunSet(QCRunSetEditMode.Edit);
		}

		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			EditRunSet(QCRunSetEditMode.Copy);
		}
		/// <summary>
		/// Deletes all detail rows and the header of the current set, merges and saves, then
		/// reloads the module with the first remaining set (or a new Temp Work set).
		/// </summary>
		private void btnTransDeleteLine_Click(object sender, System.EventArgs e)
		{
			DialogResult deleteSet = DMICustomMessageBox.DMIMessageBox.Show(this, "Delete run set (" + _qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunSetDesc + ")?", "Delete Run Set", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			if (deleteSet == DialogResult.OK)
			{
				TypedDataSets.dsQuickCalc.QuickCalcsDetRow tmpDet;
				// _qcDet holds only the current module's rows, so QCNo alone picks out the set.
				foreach (DataRow trow in _qcDet.Select($"QCNo={_QCNo}"))
				{
					tmpDet = (TypedDataSets.dsQuickCalc.QuickCalcsDetRow)trow;
					tmpDet.Delete();
				}
				// Deleting the header changes the bound combo, so the selection handler is held
				// off meanwhile.
				_LoadCombo = true;
				var hdrDel = _qcHdr.FindByModNoQCNo(_modNo, _QCNo);
				hdrDel.Delete();
				_LoadCombo = false;
				// The deletions are merged into the shared tables here. The save call below then
				// validates the rows that remain, merges again and raises SaveRunSet.
				_IC.DMIQuickCalc.QuickCalcsDet.Merge(_qcDet);
				_IC.DMIQuickCalc.QuickCalcsHdr.Merge(_qcHdr);
				SaveRunSetPre();
				btnTransSave.Enabled = false;
				btnTransSave_Click(null, null);
				_QCNo = 0;

				// With _QCNo at 0 and saveRunSet false, LoadModule picks the first remaining set
				// or creates Temp Work.
				LoadModule(false);
			}
		}

		private void QuickCalcCtrl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Every row in the run set becomes an override. A missing end date takes the transaction
		/// date, so the current values are fixed against later transcript changes.
		/// </summary>
		private void btnFreeze_Click(object sender, EventArgs e)
		{

			// The changes go straight into the bound lower-grid table. SaveRunSetPre then copies
			// every row, now overridden, into _qcDet.
			foreach (TypedDataSets.QCTransData.TransSelectedRow row in _txnSelected)
			{
				// For example, a row with no end date and a transaction date of 03/15/2021 gets an
				// end date of 03/15/2021.
				if (row.IsAdjDtNull() || row.AdjDt == DateTime.MinValue)
				{
					row.AdjDt = row.TxnDt;
				}
				row.Override = true;
			}
			GridTrans.Refresh();
			btnTransSave.Enabled = true;
			ClearResults();
			SaveRunSetPre();
		}

		/// <summary>
		/// A user's choice of method counts as a header change. The value reaches _qcHdr on the
		/// next SaveRunSetPre.
		/// </summary>
		private void cmbRunMethod_SelectedValueChanged(object sender, EventArgs e)
		{
			if (_loading)
			{
				return;
			}
			btnTransSave.Enabled = true;
			ClearResults();
		}

		/// <summary>
		/// Copies grid edits into _qcDet for overridden rows only, then copies the run-to date and
		/// run method to the header. Grid rows with no detail row are dropped.
		/// </summary>
		public void SaveRunSetPre()
		{
			// Only rows of the current module and set are visited. CurrentRows leaves out rows
			// already deleted.
			foreach (DataRow trow in _txnSelected.Select($"ModNo={_modNo} and QCNo={_QCNo}", "", DataViewRowState.CurrentRows))
			{
				TypedDataSets.QCTransData.TransSelectedRow QCtrow = (TypedDataSets.QCTransData.TransSelectedRow)trow;

				if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo) != null)
				{
					// Rows without an override are skipped, so their detail row keeps the values
					// it was created with.
					if (QCtrow.Override)
					{
						// A null grid date is stored as 0, the detail table's empty date.
						int adj = (QCtrow.IsAdjDtNull() ? 0 : DataUtil.DateTimeToIntDate(QCtrow.AdjDt));
						// Each field is written only when it differs. Assigning a DataRow field
						// marks the row Modified even when the value is equal, which would enable
						// Save through _qcDet_RowChanged.
						if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).AdjDT != adj)
						{
							_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).AdjDT = adj;
						}

						int sp = (QCtrow.IsSuspDtNull() ? 0 : DataUtil.DateTimeToIntDate(QCtrow.SuspDt));
						if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).SuspDT != sp)
						{
							_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).SuspDT = sp;
						}

						if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).Override != (QCtrow.Override ? 1 : 0))
						{
							_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).Override = (QCtrow.Override ? 1 : 0);
						}

						// Blank Excl text means included (1). Any letter means excluded (0).
						if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).Include !=
							(QCtrow.Include.Trim().Length == 0 ? 1 : 0))
						{
							_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).Include =
									(QCtrow.Include.Trim().Length == 0 ? 1 : 0);
						}

						if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).ExclCD != QCtrow.ExclCD)
						{
							_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).ExclCD = QCtrow.ExclCD;
						}
					}
				}
				else
				{
					// A grid row with no detail row behind it is deleted from the bound table,
					// which removes it from the lower grid.
					QCtrow.Delete();
				}
			}

			// The header takes the date box and method combo values on every call. Changes to
			// those two controls reach the header only through this copy.
			if (_qcHdr.FindByModNoQCNo(_modNo, _QCNo) != null)
			{
				if (_qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunToDT != ddbRunToDate.IntDateYYYYMMDD)
				{
					_qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunToDT = ddbRunToDate.IntDateYYYYMMDD;
				}
				if (_qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunMeth != (int)cmbRunMethod.SelectedValue)
				{
					_qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunMeth = (int)cmbRunMethod.SelectedValue;
				}
			}
		}

		/// <summary>
		/// Same as SaveRunSetPre but copies every row, overridden or not. It is used just before
		/// saving.
		/// </summary>
		public void SaveRunSetFollowUp()
		{
			foreach (DataRow trow in _txnSelected.Select($"ModNo={_modNo} and QCNo={_QCNo}", "", DataViewRowState.CurrentRows))
			{
				TypedDataSets.QCTransData.TransSelectedRow QCtrow = (TypedDataSets.QCTransData.TransSelectedRow)trow;

				if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo) != null)
				{
					// Unlike SaveRunSetPre there is no Override test. A row without an override
					// also gets the grid's values, which are the transcript's values as they were
					// at the last rebuild.
					int adj = (QCtrow.IsAdjDtNull() ? 0 : DataUtil.DateTimeToIntDate(QCtrow.AdjDt));
					if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).AdjDT != adj)
					{
						_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).AdjDT = adj;
					}

					int sp = (QCtrow.IsSuspDtNull() ? 0 : DataUtil.DateTimeToIntDate(QCtrow.SuspDt));
					if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).SuspDT != sp)
					{
						_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).SuspDT = sp;
					}

					if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).Override != (QCtrow.Override ? 1 : 0))
					{
						_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).Override = (QCtrow.Override ? 1 : 0);
					}

					if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).Include !=
						(QCtrow.Include.Trim().Length == 0 ? 1 : 0))
					{
						_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).Include =
								(QCtrow.Include.Trim().Length == 0 ? 1 : 0);
					}

					if (_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).ExclCD != QCtrow.ExclCD)
					{
						_qcDet.FindByModNoQCNoTxnNo(QCtrow.ModNo, QCtrow.QCNo, QCtrow.TxnNo).ExclCD = QCtrow.ExclCD;
					}
				}
				else
				{
					QCtrow.Delete();
				}
			}

			if (_qcHdr.FindByModNoQCNo(_modNo, _QCNo) != null)
			{
				if (_qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunToDT != ddbRunToDate.IntDateYYYYMMDD)
				{
					_qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunToDT = ddbRunToDate.IntDateYYYYMMDD;
				}
				if (_qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunMeth != (int)cmbRunMethod.SelectedValue)
				{
					_qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunMeth = (int)cmbRunMethod.SelectedValue;
				}
			}
		}

		/// <summary>
		/// Added in the constructor, so it runs after GridTrans_LeaveCell_1 for the same event.
		/// </summary>
		private void GridTrans_LeaveCell(object sender, LeaveCellEventArgs e)
		{
			if (e.Column == _inc)
			{
				// The Excl cell gets a combo only while being edited. On leaving, it goes back to
				// read-only text, so the grid shows just the letter.
				FarPoint.Win.Spread.CellType.TextCellType ct = new FarPoint.Win.Spread.CellType.TextCellType();
				ct.ReadOnly = true;
				GridTrans.ActiveSheet.Cells[e.Row, e.Column].CellType = ct;
				GridTrans.Update();
			}
		}

		/// <summary>
		/// A header click sorts: ascending on a new column, otherwise reversing the direction. The
		/// column is remembered so LoadSpreads can apply the same sort after a reload.
		/// </summary>
		private void GridTrans_CellClick(object sender, CellClickEventArgs e)
		{
			if (e.ColumnHeader)
			{
				if (GridTrans_Sheet1.Columns[e.Column].SortIndicator == FarPoint.Win.Spread.Model.SortIndicator.None)
				{
					sort_asc1 = true;
				}
				else
				{
					if (sort_asc1)
					{
						sort_asc1 = false;
					}
					else
					{
						sort_asc1 = true;
					}
				}
				// SortRows reorders only the sheet. On the next rebuild LoadSpreads sorts the data
				// the same way, using _tranSortCol.
				this.GridTrans_Sheet1.SortRows(e.Column, sort_asc1, true);
				this._tranSortCol = e.Column;
				// Clearing the other columns' indicators makes a click on a different column start
				// ascending again.
				for (int c = 0; c < this.GridTrans_Sheet1.Columns.Count; c++)
				{
					if (c != e.Column)
					{
						this.GridTrans_Sheet1.Columns[c].SortIndicator = FarPoint.Win.Spread.Model.SortIndicator.None;
					}
				}
			}
			else
			{
				// Captures the value before editing, as GridTrans_EnterCell also does for the
				// entered cell.
				if (e.Column == _sad)
				{
					preAdjVal = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
				}
				if (e.Column == 9)
				{
					preSuspVal = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
				}
				if (e.Column == _inc)
				{
					// The prior Excl letter is kept so a rejected entry can be put back. Blank is
					// stored as one space, because later code compares first characters.
					preExcVal = (GridTrans_Sheet1.Cells[e.Row, e.Column].Value.ToString() == "") ? " " : GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
					// Item text and item data come from loadExclCodeStringArray. The close-up and
					// change handlers rely on each description starting with its grid letter.
					FarPoint.Win.Spread.CellType.ComboBoxCellType ct = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
					loadExclCodeStringArray ExclCode = new loadExclCodeStringArray();
					ct.Editable = true;
					ct.Items = ExclCode.sDesc;
					ct.ItemData = ExclCode.Code;
					ct.ListWidth = 135;
					ct.ListOffset = -90;
					ExclCode = null;
					GridTrans_Sheet1.Cells[e.Row, e.Column].CellType = ct;
				}
			}
		}

		/// <summary>
		/// Maps an exclusion code to its grid letter: 903 gives "P", 902 gives "O", 901 gives "D".
		/// Any other code gives "E", except that a code of zero or less on an included row gives
		/// blank. Without an override, the transcript's code and Excluded flag are used in place of
		/// the run set values. For example, code 0 with Excluded 0 gives "".
		/// </summary>
		string UpdateExclude(int txnExclCD, int TxnExcld, int QcExclCD, int Qcinclude, int or)
		{
			if (or == 0)
			{
				QcExclCD = txnExclCD;
				Qcinclude = TxnExcld == 0 ? 1 : 0;
			}
			// The code is tested first, so an included row with code 901 still shows "D".
			switch (QcExclCD)
			{
				case 903:
					return "P";
				case 902:
					return "O";
				case 901:
					return "D";
				default:
					// For example, with the override off, transcript code 0 and Excluded 1 give
					// Qcinclude 0, so the result is "E".
					if (QcExclCD <= 0 && Qcinclude != 0)
					{
						return "";
					}
					return "E";
			}
		}

		/// <summary>
		/// When the list opens, the entry whose first character matches the cell's current letter
		/// is preselected. A blank letter matches an entry that begins with a space, if there is
		/// one.
		/// </summary>
		private void GridTrans_ComboDropDown(object sender, EditorNotifyEventArgs e)
		{
			FarPoint.Win.FpCombo cb = (FarPoint.Win.FpCombo)e.EditingControl;
			if (e.Column == _inc && preExcVal != null)
			{
				string s = preExcVal.ToString();
				if (s.Length == 0)
				{
					s = " ";
				}
				for (int x = 0; x < cb.ItemData.Count; x++)
				{
					// Selects the list item whose first letter matches the current Excl letter.
					if (cb.List[x].ToString().Substring(0, 1) == s.Substring(0, 1))
					{
						cb.SelectedIndex = x;
						break;
					}
				}
			}
		}

		/// <summary>
		/// After a list choice, writes the numeric code to hidden column 8 and the first letter of
		/// the chosen text to the Excl cell. The cell then goes back to read-only text and the row
		/// is copied into _qcDet. Any other column just goes back to read-only text.
		/// </summary>
		private void GridTrans_ComboCloseUp(object sender, EditorNotifyEventArgs e)
		{
			FarPoint.Win.FpCombo cb = (FarPoint.Win.FpCombo)e.EditingControl;
			string sext = ((FarPoint.Win.SuperEditBase)cb).SelectedText;
			if (e.Column == _inc)
			{
				// When nothing is selected, item data "0" is used, which gives code 0.
				object ItData = "0";
				object ItList = " ";
				if (cb.SelectedIndex >= 0)
				{
					ItData = cb.ItemData[cb.SelectedIndex];
					ItList = cb.List[cb.SelectedIndex];
				}
				// Column 8 (_EC) receives the numeric code: D gives 901, O gives 902, P gives 903.
				// Another positive item keeps 1, and no item or item data 0 gives 0.
				if (Convert.ToInt32(ItData) > 0)
				{
					GridTrans.ActiveSheet.Cells[e.Row, 8].Value = 1;
					switch (ItList.ToString()[0])
					{
						case 'D':
							GridTrans_Sheet1.Cells[e.Row, 8].Value = 901;
							break;
						case 'O':
							GridTrans_Sheet1.Cells[e.Row, 8].Value = 902;
							break;
						case 'P':
							GridTrans_Sheet1.Cells[e.Row, 8].Value = 903;
							break;
					}
				}
				else
				{
					GridTrans_Sheet1.Cells[e.Row, 8].Value = 0;
				}
			}

			FarPoint.Win.Spread.CellType.TextCellType ct = new FarPoint.Win.Spread.CellType.TextCellType();
			ct.ReadOnly = true;
			GridTrans.ActiveSheet.Cells[e.Row, e.Column].CellType = ct;
			if (e.Column == _inc)
			{
				GridTrans.ActiveSheet.Cells[e.Row, e.Column].Value = sext.Substring(0, 1);
				this.GridTrans.Update();
			}

			SaveRunSetPre();
		}

		/// <summary>
		/// Builds the inputs for one calculation, then raises Process. The inputs are a one-row
		/// module table copied from the shared module row and a transcript holding just the set's
		/// transactions with overrides applied.
		/// </summary>
		public void btnProcess_Click(object sender, System.EventArgs e)
		{
			// Focus moves to the button so an open grid edit is committed before values are read.
			btnProcess.Focus();
			//No processing if there is nothing to process.
			if (_txnSelected.Count() > 0)
			{
				// Grid edits are copied into _qcDet first, because the override values below are
				// read from _qcDet.
				SaveRunSetPre();
				_qcModule = new TypedDataSets.dsModule.ModuleDataTable();
				_qcTranscript = new TypedDataSets.dsModule.TranscriptDataTable();
				TypedDataSets.dsModule.ModuleRow Qcmrow = _qcModule.NewModuleRow();
				// The current set's header. Its OverHG flag decides whose interest settings the
				// run uses.
				TypedDataSets.dsQuickCalc.QuickCalcsHdrRow Qcrow = _qcHdr.FindByModNoQCNo(_modNo, _QCNo);
				TypedDataSets.dsModule.ModuleRow moduleRow = _IC.DMIModule.Module.FindByModNo(_modNo);

				Qcmrow.ModNo = moduleRow.ModNo;
				Qcmrow.JurCD = moduleRow.JurCD;
				Qcmrow.IDNo = moduleRow.IDNo;
				Qcmrow.TaxType = moduleRow.TaxType;
				Qcmrow.TaxYear = moduleRow.TaxYear;
				Qcmrow.TaxMonth = moduleRow.TaxMonth;
				Qcmrow.ModStatus = moduleRow.ModStatus;
				Qcmrow.ViewSel = moduleRow.ViewSel;
				Qcmrow.IntNo = moduleRow.IntNo;
				Qcmrow.DataSrc = moduleRow.DataSrc;
				Qcmrow.ModDesc = moduleRow.ModDesc;
				Qcmrow.TCList = moduleRow.TCList;
				Qcmrow.TCConverted = moduleRow.TCConverted;
				// When OverHG is 1, the run set's own interest settings replace the module's for
				// this run only.
				if (Qcrow.OverHG == 1)
				{
					Qcmrow.GattOn = Qcrow.GattOn;
					Qcmrow.GattDT = Qcrow.GattDT;
					Qcmrow.GattAmount = Qcrow.GattAmount;
					Qcmrow.HotOn = Qcrow.HotOn;
					Qcmrow.HotDT = Qcrow.HotDT;
					Qcmrow.HotAmount = Qcrow.HotAmount;
					Qcmrow.GattMeth = Qcrow.GattMeth;
					Qcmrow.HotMeth = Qcrow.HotMeth;
					Qcmrow.ResetHot = Qcrow.ResetHot;
					Qcmrow.Hot2DT = Qcrow.Hot2DT;
				}
				else
				{
					Qcmrow.GattOn = moduleRow.GattOn;
					Qcmrow.GattDT = moduleRow.GattDT;
					Qcmrow.GattAmount = moduleRow.GattAmount;
					Qcmrow.HotOn = moduleRow.HotOn;
					Qcmrow.HotDT = moduleRow.HotDT;
					Qcmrow.HotAmount = moduleRow.HotAmount;
					Qcmrow.GattMeth = moduleRow.GattMeth;
					Qcmrow.HotMeth = moduleRow.HotMeth;
					Qcmrow.ResetHot = moduleRow.ResetHot;
					Qcmrow.Hot2DT = moduleRow.Hot2DT;
				}
				// The remaining module fields are copied unchanged, whichever interest settings
				// were chosen.
				Qcmrow.NetOverDT = moduleRow.NetOverDT;
				Qcmrow.NetUnderDT = moduleRow.NetUnderDT;
				Qcmrow.OtherDT = moduleRow.OtherDT;
				Qcmrow.TaxStatus = moduleRow.TaxStatus;
				Qcmrow.ASED = moduleRow.ASED;
				Qcmrow.RDD = moduleRow.RDD;
				Qcmrow.AAReviewDT = moduleRow.AAReviewDT;
				Qcmrow.ArchiveStatus = moduleRow.ArchiveStatus;
				Qcmrow.NetPotUnder = moduleRow.NetPotUnder;
				Qcmrow.NetPotOver = moduleRow.NetPotOver;
				Qcmrow.ComputedBal = moduleRow.ComputedBal;
				Qcmrow.LastRunDT = moduleRow.LastRunDT;
				Qcmrow.ClaimDT = moduleRow.ClaimDT;
				Qcmrow.ClaimOf = moduleRow.ClaimOf;
				Qcmrow.ClaimAllowedDT = moduleRow.ClaimAllowedDT;
				Qcmrow.ClaimStatus = moduleRow.ClaimStatus;
				Qcmrow.IRSTaxStatus = moduleRow.IRSTaxStatus;
				Qcmrow.TxnSOL = moduleRow.TxnSOL;
				_qcModule.AddModuleRow(Qcmrow);
				// Builds a private transcript for the run. Overridden rows take the run set's
				// Include, dates and code, while others keep the transcript's. The shared module
				// data is not changed.
				foreach (TypedDataSets.QCTransData.TransSelectedRow l in this._txnSelected.Rows)
				{
					// A transaction that is no longer in the shared transcript is left out of the
					// run.
					TypedDataSets.dsModule.TranscriptRow postTxn = _IC.DMIModule.Transcript.FindByModNoTxnNo(_modNo, l.TxnNo);
					if (postTxn != null)
					{
						TypedDataSets.dsQuickCalc.QuickCalcsDetRow QCtxn = _qcDet.FindByModNoQCNoTxnNo(_modNo, _QCNo, postTxn.TxnNo);
						TypedDataSets.dsModule.TranscriptRow postedtrow = this._qcTranscript.NewTranscriptRow();
						postedtrow.ModNo = postTxn.ModNo;
						postedtrow.TxnNo = postTxn.TxnNo;
						postedtrow.Added = postTxn.Added;
						postedtrow.TranCD = postTxn.TranCD;
						postedtrow.TxnDT = postTxn.TxnDT;
						postedtrow.TxnAMT = postTxn.TxnAMT;
						if (QCtxn.Override == 1)
						{
							// Include 1 maps to Excluded 0, so the two flags are opposite.
							postedtrow.Excluded = (QCtxn.Include == 1 ? 0 : 1);
							postedtrow.AdjDT = QCtxn.AdjDT;
							postedtrow.SuspDT = QCtxn.SuspDT;
						}
						else
						{
							// Any nonzero transcript Excluded becomes 1. For example, 2 becomes 1.
							postedtrow.Excluded = (postTxn.Excluded == 0 ? 0 : 1);
							postedtrow.AdjDT = postTxn.AdjDT;
							postedtrow.SuspDT = postTxn.SuspDT;
						}
						postedtrow.CancelTxnNo = postTxn.CancelTxnNo;

						postedtrow.RefNo = postTxn.RefNo;
						postedtrow.TranType = postTxn.TranType;
						postedtrow.XrefTaxID = postTxn.XrefTaxID;
						postedtrow.XrefYR = postTxn.XrefYR;
						postedtrow.XrefMO = postTxn.XrefMO;
						postedtrow.XrefTaxType = postTxn.XrefTaxType;
						postedtrow.XrefModDesc = postTxn.XrefModDesc;
						postedtrow.XrefTxnNo = postTxn.XrefTxnNo;

						// The exclusion code follows the same override rule as Excluded and the
						// dates.
						if (QCtxn.Override == 1)
						{
							postedtrow.ExcludeCD = QCtxn.ExclCD;
						}
						else
						{
							postedtrow.ExcludeCD = postTxn.ExcludeCD;
						}
						postedtrow.ReduceGATT = postTxn.ReduceGATT;
						postedtrow.SuspCD = postTxn.SuspCD;
						postedtrow.StatExpDT = postTxn.StatExpDT;

						postedtrow.DMIAdded = postTxn.DMIAdded;

						postedtrow.Comment = postTxn.Comment;
						postedtrow.AbbrComment = postTxn.AbbrComment;
						postedtrow.DataSrce = postTxn.DataSrce;
						postedtrow.SOLStartDT = postTxn.SOLStartDT;
						postedtrow.SOLStartAMT = postTxn.SOLStartAMT;
						postedtrow.IRSSOL = postTxn.IRSSOL;
						postedtrow.SOLComment = postTxn.SOLComment;
						postedtrow.PaymentRefund = postTxn.PaymentRefund;

						_qcTranscript.AddTranscriptRow(postedtrow);
					}
				}
				_qcModule.AcceptChanges();
				_qcTranscript.AcceptChanges();
				// Subscribers read QCModule and QCTranscripts, so both are filled and accepted
				// before the event is raised.
				Process();
				// Process turns black once the event returns and stays black until the next
				// ClearResults turns it red.
				btnProcess.ForeColor = Color.Black;
			}
		}

		/// <summary>
		/// Handles typed edits in the lower grid, chiefly the Excl letter. It checks the letter,
		/// sets the hidden numeric code and marks the row overridden. It then re-tints the Excl
		/// cell against the transcript and copies the row into _qcDet.
		/// </summary>
		private void GridTrans_Change(object sender, ChangeEventArgs e)
		{
			// Date and Override edits are handled by ctdt_dateChange and by clipboard or drag-fill
			// events, not here.
			if (e.Column == _sad || e.Column == 9 || e.Column == _or)
				return;
			object ItData = "0";
			object ItList = " ";
			// PadRight(1) turns an empty value into a single space, so sext[0] always exists. For
			// example, "" becomes " ".
			string sext = ((GridTrans_Sheet1.Cells[e.Row, e.Column].Value != null) ? GridTrans_Sheet1.Cells[e.Row, e.Column].Value.ToString().PadRight(1, ' ') : " ");
			// Only a change of Excl letter marks the row overridden. Accepted first letters are
			// blank, E, D, O and P. Anything else, or empty text, restores the prior value.
			if (e.Column == _inc && preExcVal.ToString()[0] != sext[0])
			{
				if (e.Column == _inc)
				{
					// Typed letters are upper-cased, so "d" is stored as "D".
					string uppercased = GridTrans_Sheet1.Cells[e.Row, e.Column].Value.ToString().ToUpper();
					if (uppercased.Length > 0)
					{
						if (uppercased[0] == ' ' || uppercased[0] == 'E' || uppercased[0] == 'D' || uppercased[0] == 'O' || uppercased[0] == 'P')
						{
							this.GridTrans_Sheet1.Cells[e.Row, e.Column].Value = uppercased.Substring(0, 1);
						}
						else
						{
							e.View.CancelCellEditing();
							GridTrans_Sheet1.Cells[e.Row, e.Column].Value = preExcVal;
							return;
						}
					}
					else
					{
						e.View.CancelCellEditing();
						GridTrans_Sheet1.Cells[e.Row, e.Column].Value = preExcVal;
						return;
					}
					// The typed-letter path sets column 8 only while the cell still carries the
					// combo type it was given on entry or click.
					if (GridTrans_Sheet1.Cells[e.Row, e.Column].CellType is FarPoint.Win.Spread.CellType.ComboBoxCellType)
					{
						FarPoint.Win.Spread.CellType.ComboBoxCellType ct = (FarPoint.Win.Spread.CellType.ComboBoxCellType)GridTrans_Sheet1.Cells[e.Row, e.Column].CellType;
						int y = 0;
						// Items are matched on their first character against the upper-cased
						// letter, the same rule the drop-down preselection uses.
						for (y = 0; y < ct.Items.Count(); y++)
						{
							// Finds the combo item starting with the typed letter, so a typed
							// letter sets column 8 the same way as a list choice.
							if (ct.Items[y][0] == uppercased[0])
							{
								break;
							}
						}
						ItData = ct.ItemData[y];
						ItList = ct.Items[y];
						if (Convert.ToInt32(ItData) > 0)
						{
							GridTrans.ActiveSheet.Cells[e.Row, 8].Value = 1;
							switch (ItList.ToString()[0])
							{
								case 'D':
									GridTrans_Sheet1.Cells[e.Row, 8].Value = 901;
									break;
								case 'O':
									GridTrans_Sheet1.Cells[e.Row, 8].Value = 902;
									break;
								case 'P':
									GridTrans_Sheet1.Cells[e.Row, 8].Value = 903;
									break;
							}
						}
						else
						{
							GridTrans_Sheet1.Cells[e.Row, 8].Value = 0;
						}
					}
				}

				GridTrans_Sheet1.Cells[e.Row, _or].Value = true;
				btnTransSave.Enabled = true;
				ClearResults();
			}
			// After any Excl edit the cell goes back to read-only text holding only its first
			// character.
			if (e.Column == _inc)
			{
				FarPoint.Win.Spread.CellType.TextCellType ct = new FarPoint.Win.Spread.CellType.TextCellType();
				ct.ReadOnly = true;
				GridTrans.ActiveSheet.Cells[e.Row, e.Column].CellType = ct;
				if (GridTrans.ActiveSheet.Cells[e.Row, e.Column].Value != null && GridTrans.ActiveSheet.Cells[e.Row, e.Column].Value.ToString().Length > 0)
				{
					GridTrans.ActiveSheet.Cells[e.Row, e.Column].Value = GridTrans.ActiveSheet.Cells[e.Row, e.Column].Value.ToString()[0];
				}
				this.GridTrans.Update();
			}
			// Unlike the rebuild and enter loops, this switch also sets White on a match, so a
			// letter changed back to the transcript's value loses its tint. It runs whether or not
			// the row is overridden.
			int ipostxn = (int)GridTrans_Sheet1.Cells[e.Row, 0].Value;
			int ipostxrf = (int)GridTrans_Sheet1.Cells[e.Row, 2].Value;
			object exccd = GridTrans_Sheet1.Cells[e.Row, _inc].Value;
			string exccdTxt = (exccd != null) ? exccd.ToString().Trim() : "";
			switch (exccdTxt)
			{
				case "O":
					if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).ExcludeCD != 902)
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.Cornsilk;
					}
					else
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.White;
					}
					break;
				case "D":
					if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).ExcludeCD != 901)
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.Cornsilk;
					}
					else
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.White;
					}
					break;
				case "P":
					if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).ExcludeCD != 903)
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.Cornsilk;
					}
					else
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.White;
					}
					break;
				case "E":
					if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).Excluded != 1)
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.Cornsilk;
					}
					else
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.White;
					}
					break;
				default:
					if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).Excluded != 0)
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.Cornsilk;
					}
					else
					{
						GridTrans_Sheet1.Cells[e.Row, _inc].BackColor = Color.White;
					}
					break;
			}
			SaveRunSetPre();
		}

		/// <summary>
		/// Edit mode rebuilds from _qcDet as it stands, so unsaved changes to the set are kept. The
		/// new filter changes only the upper grid.
		/// </summary>
		private void cmbTransFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_loading)
			{
				return;
			}
			_tranFilter = (int)cmbTransFilter.SelectedValue;

			LoadSpreads("", DataMode.Edit);
		}

		/// <summary>
		/// A message other than "OK" keeps focus on the date box. A valid new date enables Save and
		/// clears results.
		/// </summary>
		private void ddbRunToDate_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
		{
			if (e.Message != "OK")
			{
				DMICustomMessageBox.DMIMessageBox.Show(this, "Invalid Run To Date : " + e.Message, "Run To Date Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				ddbRunToDate.Focus();
			}
			else
			{
				// Only a real change of date counts. For example, entering the same date again
				// leaves Save as it was.
				if (_runToDate != ddbRunToDate.IntDateYYYYMMDD)
				{
					_runToDate = ddbRunToDate.IntDateYYYYMMDD;
					btnTransSave.Enabled = true;
					ClearResults();
				}
			}
		}

		private void ddbRunToDate_TextChanged(object sender, EventArgs e)
		{
		}

		#region GridQCTrans
		/// <summary>
		/// Uses the same header sort toggle as GridTrans_CellClick, with sort_asc2 and
		/// _QcTxnSortCol for the upper grid.
		/// </summary>
		private void GridQCTrans_CellClick(object sender, CellClickEventArgs e)
		{
			if (e.ColumnHeader)
			{
				if (GridQCTrans_Sheet1.Columns[e.Column].SortIndicator == FarPoint.Win.Spread.Model.SortIndicator.None)
				{
					sort_asc2 = true;
				}
				else
				{
					if (sort_asc2)
					{
						sort_asc2 = false;
					}
					else
					{
						sort_asc2 = true;
					}
				}
				this.GridQCTrans_Sheet1.SortRows(e.Column, sort_asc2, true);
				this._QcTxnSortCol = e.Column;
				for (int c = 0; c < this.GridQCTrans_Sheet1.Columns.Count; c++)
				{
					if (c != e.Column)
					{
						this.GridQCTrans_Sheet1.Columns[c].SortIndicator = FarPoint.Win.Spread.Model.SortIndicator.None;
					}
				}
			}
		}
		#endregion
		#region GridTrans

		/// <summary>
		/// Runs on leaving any cell. A pending error from the date cell type is handled first.
		/// Otherwise the cell value is checked with DataUtil.CheckSpeadDateRange.
		/// </summary>
		private void GridTrans_LeaveCell_1(object sender, LeaveCellEventArgs e)
		{
			if (_dateError)
			{
				DMICustomMessageBox.DMIMessageBox.Show(this, "Invalid Date", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				// Setting NewRow and NewColumn back to the current cell keeps focus there.
				e.NewRow = e.Row;
				e.NewColumn = e.Column;
				_dateError = false;
			}
			else
			{
				string valChk = DataUtil.CheckSpeadDateRange(GridTrans_Sheet1.Cells[e.Row, e.Column].Value);
				// "Ok" and "Blank" are the two results that let the cell be left. Any other result
				// keeps focus on the cell.
				if (valChk != "Ok" && valChk != "Blank")
				{
					DMICustomMessageBox.DMIMessageBox.Show(this, "Invalid Date: " + valChk, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					e.NewRow = e.Row;
					e.NewColumn = e.Column;
					_dateError = false;
				}
				else
				{
					// Tabbing skips locked columns. It moves right until column 9 through _inc,
					// wrapping to column 9 of the next row, and from the last row to row 0.
					while (!DataUtil.Between(e.NewColumn, 9, _inc))
					{
						// For example, with 5 rows, leaving row 4 toward column 12 (Override)
						// steps to 13, which is past _inc. Focus wraps to row 0, column 9.
						e.NewColumn++;
						if (e.NewColumn > _inc)
						{
							if (e.NewRow + 1 < GridTrans_Sheet1.RowCount)
							{
								e.NewRow++;
							}
							else
							{
								e.NewRow = 0;
							}
							e.NewColumn = 9;
						}
					}
				}
			}
		}

		/// <summary>
		/// A right click on a date cell opens a picker at the mouse position. The cell is tinted
		/// green while the picker is open and gets its colour back afterwards.
		/// </summary>
		private void DoDatePicker(FarPoint.Win.Spread.CellClickEventArgs e)
		{
			Color cl;
			// In the lower grid only Adj/End and Susp Start carry the date cell type, so only
			// those columns open the picker.
			if (GridTrans_Sheet1.Columns[e.Column].CellType is IxdaRix.DMIDateTimeCellType)
			{
				cl = this.GridTrans_Sheet1.Cells[e.Row, e.Column].BackColor;
				this.GridTrans_Sheet1.Cells[e.Row, e.Column].BackColor = Color.LightGreen;
				IxdaRix.DatePickerfrm f = new IxdaRix.DatePickerfrm();
				object v = this.GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
				if (v != null &&
					v.GetType() == typeof(System.DateTime))
				{
					f.monthCalendar1.SetDate((System.DateTime)v);
				}
				f.StartPosition = FormStartPosition.Manual;
				f.Location = System.Windows.Forms.Cursor.Position;
				f.ShowDialog(this);

				if (f.DialogResult == DialogResult.OK)
				{
					// The picked date is written as short-date text. The row is then marked
					// overridden, Save is enabled and the row is copied into _qcDet.
					this.GridTrans_Sheet1.Cells[e.Row, e.Column].Value = f.selectedDate.ToShortDateString();
					GridTrans_Sheet1.Cells[e.Row, _or].Value = true;
					btnTransSave.Enabled = true;
					ClearResults();
					SaveRunSetPre();
				}
				// The cell's earlier colour comes back whether the picker was confirmed or
				// cancelled.
				this.GridTrans_Sheet1.Cells[e.Row, e.Column].BackColor = cl;
			}
		}

		/// <summary>
		/// Wired in InitializeComponent, so it runs before GridTrans_CellClick for the same click.
		/// </summary>
		private void GridTrans_CellClick_1(object sender, CellClickEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				DoDatePicker(e);
			}
			else if (GridTrans_Sheet1.Columns[e.Column].CellType is IxdaRix.DMIDateTimeCellType)
			{
				// The saved value is what GridTrans_KeyUp restores when Escape is pressed.
				preDate = DataUtil.LoadPreDate(GridTrans_Sheet1.Cells[e.Row, e.Column].Value, preDate);
			}
		}

		/// <summary>
		/// Repaints every row, then captures the entered cell's prior value and, for Excl, swaps in
		/// the combo just as GridTrans_CellClick does. The repaint touches every cell, so its cost
		/// grows with rows times columns on each entry.
		/// </summary>
		private void GridTrans_EnterCell(object sender, EnterCellEventArgs e)
		{
			int ipostxn;
			int ipostxrf;
			object adbj;
			int iadbjval;
			object sbj;
			int isbjval;
			object exccd;
			string exccdTxt;

			// Every row is recoloured. The active row is blue except the entered editable cell,
			// other rows are grey with white editable cells, and override differences are tinted
			// again.
			for (int c = 0; c < GridTrans_Sheet1.Rows.Count; c++)
			{
				if (c == e.Row)
				{
					foreach (FarPoint.Win.Spread.Column Col in (System.Collections.IEnumerable)GridTrans_Sheet1.Columns)
					{
						if ((Col.Index == e.Column && (Col.Index == _sad ||
							Col.Index == 9 ||
							Col.Index == _inc)))
						{
							GridTrans_Sheet1.Cells[c, Col.Index].BackColor = Color.White;
						}
						else
						{
							GridTrans_Sheet1.Cells[c, Col.Index].BackColor = Color.FromArgb(175, 215, 255);

						}
					}
				}
				else
				{
					foreach (FarPoint.Win.Spread.Column Col in (System.Collections.IEnumerable)GridTrans_Sheet1.Columns)
					{
						if (Col.Index == _sad ||
							Col.Index == 9 ||
							Col.Index == _inc)
						{
							GridTrans_Sheet1.Cells[c, Col.Index].BackColor = Color.White;
						}
						else
						{
							GridTrans_Sheet1.Cells[c, Col.Index].BackColor = Color.LightGray;
						}
					}
				}
				// The Override cell must hold a boolean, which the LoadSpreads projection
				// provides.
				if ((bool)GridTrans_Sheet1.Cells[c, _or].Value)
				{
					ipostxn = (int)GridTrans_Sheet1.Cells[c, 0].Value;
					ipostxrf = (int)GridTrans_Sheet1.Cells[c, 2].Value;
					adbj = GridTrans_Sheet1.Cells[c, _sad].Value;
					iadbjval = (adbj != null) ? DataUtil.DateTimeToIntDate((DateTime)adbj) : 0;
					if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).AdjDT != iadbjval)
					{
						GridTrans_Sheet1.Cells[c, _sad].BackColor = Color.Cornsilk;
					}
					sbj = GridTrans_Sheet1.Cells[c, 9].Value;
					isbjval = (sbj != null) ? DataUtil.DateTimeToIntDate((DateTime)sbj) : 0;
					if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).SuspDT != isbjval)
					{
						GridTrans_Sheet1.Cells[c, 9].BackColor = Color.Cornsilk;
					}
					exccd = GridTrans_Sheet1.Cells[c, _inc].Value;
					exccdTxt = (exccd != null) ? exccd.ToString().Trim() : "";
					switch (exccdTxt)
					{
						case "O":
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).ExcludeCD != 902)
							{
								GridTrans_Sheet1.Cells[c, _inc].BackColor = Color.Cornsilk;
							}
							break;
						case "D":
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).ExcludeCD != 901)
							{
								GridTrans_Sheet1.Cells[c, _inc].BackColor = Color.Cornsilk;
							}
							break;
						case "P":
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).ExcludeCD != 903)
							{
								GridTrans_Sheet1.Cells[c, _inc].BackColor = Color.Cornsilk;
							}
							break;
						case "E":
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).Excluded != 1)
							{
								GridTrans_Sheet1.Cells[c, _inc].BackColor = Color.Cornsilk;
							}
							break;
						default:
							if (this._IC.DMIModule.Transcript.FindByModNoTxnNo(ipostxn, ipostxrf).Excluded != 0)
							{
								GridTrans_Sheet1.Cells[c, _inc].BackColor = Color.Cornsilk;
							}
							break;
					}
				}
			}
			this.GridTrans.Update();

			if (GridTrans_Sheet1.Columns[e.Column].CellType is IxdaRix.DMIDateTimeCellType)
			{
				preDate = DataUtil.LoadPreDate(GridTrans_Sheet1.Cells[e.Row, e.Column].Value, preDate);
			}

			if (e.Column == _sad)
			{
				preAdjVal = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
			}
			if (e.Column == 9)
			{
				preSuspVal = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
			}
			if (e.Column == _inc)
			{
				preExcVal = (GridTrans_Sheet1.Cells[e.Row, e.Column].Value.ToString() == "" ? " " : GridTrans_Sheet1.Cells[e.Row, e.Column].Value);
				FarPoint.Win.Spread.CellType.ComboBoxCellType ct = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
				loadExclCodeStringArray ExclCode = new loadExclCodeStringArray();
				ct.Editable = true;
				ct.Items = ExclCode.sDesc;
				ct.ItemData = ExclCode.Code;
				ct.ListWidth = 135;
				ct.ListOffset = -90;
				ExclCode = null;
				GridTrans_Sheet1.Cells[e.Row, e.Column].CellType = ct;
			}
		}

		/// <summary>
		/// Escape on a date cell restores the value saved when the cell was entered or clicked.
		/// </summary>
		private void GridTrans_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				if (GridTrans_Sheet1.ActiveColumn.CellType is IxdaRix.DMIDateTimeCellType)
				{
					GridTrans_Sheet1.ActiveCell.Value = DataUtil.CheckSpreadpreDate(this.preDate);
				}
			}
		}

		#endregion

		/// <summary>
		/// Saves each resized column's width into the main form settings under the same names
		/// LoadSpreads reads. The widths then survive rebuilds.
		/// </summary>
		private void GridQCTrans_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
		{
			for (int i = 0; i < e.ColumnList.Count; i++)
			{

				FarPoint.Win.Spread.ColumnWidthChangeExtents ext = (FarPoint.Win.Spread.ColumnWidthChangeExtents)e.ColumnList[i];
				if (ext.FirstColumn == 2)
				{
					_IC.MainFrm.SH.TopQCGrid.Ref = GridQCTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 3)
				{
					_IC.MainFrm.SH.TopQCGrid.TC = GridQCTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 4)
				{
					_IC.MainFrm.SH.TopQCGrid.TD = GridQCTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 5)
				{
					_IC.MainFrm.SH.TopQCGrid.TDT = GridQCTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 6)
				{
					_IC.MainFrm.SH.TopQCGrid.TA = GridQCTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 8)
				{
					_IC.MainFrm.SH.TopQCGrid.AD = GridQCTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 7)
				{
					_IC.MainFrm.SH.TopQCGrid.SD = GridQCTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
			}
		}

		/// <summary>
		/// Does the same for the lower grid, using its own settings group.
		/// </summary>
		private void GridTrans_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
		{
			for (int i = 0; i < e.ColumnList.Count; i++)
			{
				FarPoint.Win.Spread.ColumnWidthChangeExtents ext = (FarPoint.Win.Spread.ColumnWidthChangeExtents)e.ColumnList[i];
				if (ext.FirstColumn == 3)
				{
					_IC.MainFrm.SH.BotQCGrid.Sref = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 4)
				{
					_IC.MainFrm.SH.BotQCGrid.Stc = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 5)
				{
					_IC.MainFrm.SH.BotQCGrid.Std = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 6)
				{
					_IC.MainFrm.SH.BotQCGrid.Stdt = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 7)
				{
					_IC.MainFrm.SH.BotQCGrid.Sta = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == _sad)
				{
					_IC.MainFrm.SH.BotQCGrid.Sad = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == 9)
				{
					_IC.MainFrm.SH.BotQCGrid.Ssd = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == _inc)
				{
					_IC.MainFrm.SH.BotQCGrid.Inc = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
				if (ext.FirstColumn == _or)
				{
					_IC.MainFrm.SH.BotQCGrid.Or = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
				}
			}
		}

        /// <summary>
        /// Switches the working set. It may first save or discard the current set's edits, then
        /// loads the chosen set's header values and detail rows.
        /// </summary>
        private void cmbSavedRuns_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_LoadCombo)
            {
                return;
            }
            // Switching sets first copies grid edits into the tables, then asks to save only if
            // something actually changed. Cancel or a failed save puts the combo back on the
            // current set.
            if (cmbSavedRuns.SelectedValue != null && _QCNo != (int)cmbSavedRuns.SelectedValue)
            {
                // The new number is read before any prompt, because resetting the combo on Cancel
                // or on a failed save changes SelectedValue.
                int savQcNo = (int)cmbSavedRuns.SelectedValue;
                SaveRunSetPre();
                // The prompt needs both Save being on and the tables actually holding changes.
                if (btnTransSave.Enabled)
                {
                    if (_qcDet.GetChanges() != null || _qcHdr.GetChanges() != null)
                    {
                        DialogResult saveChanges = MessageBox.Show(_IC.MainFrm, "Changes have been made to run set " + _qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunSetDesc + ". Save?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (saveChanges == DialogResult.Cancel)
                        {
                            // Resetting the combo runs this handler again. It finds _QCNo equal to
                            // the selected value and does nothing.
                            cmbSavedRuns.SelectedValue = _QCNo;
                            return;
                        }
                        else if (saveChanges == DialogResult.Yes)
                        {
                            SaveRunSetFollowUp();
                            bool bSaved = UpdateBaseTbls();
                            if (!bSaved)
                            {
                                cmbSavedRuns.SelectedValue = _QCNo;
                                return;
                            }
                            SaveRunSet();
                        }
                        else
                        {
                            _qcHdr.RejectChanges();
                            //Must reject datarow values in reverse order or currency manager complains.
							var detRows =
							(from r in this._qcDet.AsEnumerable()
							 where !(r.RowState == DataRowState.Unchanged)
							 let firstOrder = r.RowState == DataRowState.Deleted ? 1 : 0
							 let secondOrder = r.RowState == DataRowState.Added ? 1 : 0
							 orderby firstOrder, secondOrder
							 select r).ToList();

                            foreach (DataRow r in detRows)
                            {
                                r.RejectChanges();
                            }
                            // The shared tables are rejected as well, so no earlier merge of this
                            // set survives.
                            _IC.DMIQuickCalc.QuickCalcsDet.RejectChanges();
                            _IC.DMIQuickCalc.QuickCalcsHdr.RejectChanges();
                        }
                    }
                }
                // _loading keeps run-method and filter handlers from treating the reload as a user
                // edit. _LoadCombo stops this handler from running again.
                _loading = true;
                _LoadCombo = true;
                cmbSavedRuns.SelectedValue = savQcNo;
                _LoadCombo = false;
                _QCNo = savQcNo;

                _runToDate = _qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunToDT;
                ddbRunToDate.IntDateYYYYMMDD = _runToDate;

                cmbRunMethod.SelectedValue = _qcHdr.FindByModNoQCNo(_modNo, _QCNo).RunMeth;

                // The old set's detail rows are cleared before Load mode copies in the new set's
                // rows.
                _qcDet.Clear();
                LoadSpreads("", DataMode.Load);
                // Accepting after the load makes the copied rows Unchanged, so the newly loaded
                // set starts with nothing to save.
                _qcDet.AcceptChanges();
                ClearResults();
                btnTransSave.Enabled = false;
                _loading = false;
                SetSpeadFocus();
                cmbSavedRuns.Focus();
            }

        }
        /// <summary>
        /// A click on any button cell in the lower grid ends editing and discards the edit.
        /// </summary>
        private void GridTrans_ButtonClicked(object sender, EditorNotifyEventArgs e)
		{
			e.View.CancelCellEditing();

		}

		/// <summary>
		/// After a paste that was allowed through, the active row's date is compared with the value
		/// captured on entry. A change marks the row overridden and clears results.
		/// </summary>
		private void GridTrans_ClipboardPasted(object sender, ClipboardPastedEventArgs e)
		{
			if (e.CellRange.Column == _sad && preAdjVal != GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, _sad].Value)
			{
				GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, _or].Value = true;
				btnTransSave.Enabled = true;
				ClearResults();
			}
			if (e.CellRange.Column == 9 && preSuspVal != GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, 9].Value)
			{
				GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, _or].Value = true;
				btnTransSave.Enabled = true;
				ClearResults();
			}
			SaveRunSetPre();
		}

		/// <summary>
		/// Paste is allowed only into a single Adj/End or Susp Start cell.
		/// </summary>
		private void GridTrans_ClipboardPasting(object sender, ClipboardPastingEventArgs e)
		{
			// _selRange comes from GridTrans_SelectionChanged. Setting Handled stops the paste.
			if (_selRange.ColumnCount > 1 || _selRange.RowCount > 1)
			{
				e.Handled = true;
			}
			if (_selRange.Column != _sad && _selRange.Column != 9)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Drag fill follows the same single-cell date-column rule as paste.
		/// </summary>
		private void GridTrans_DragFillBlock(object sender, DragFillBlockEventArgs e)
		{
			if (_selRange.ColumnCount > 1 || _selRange.RowCount > 1)
			{
				e.Cancel = true;
			}
			if (_selRange.Column != _sad && _selRange.Column != 9)
			{
				e.Cancel = true;
			}
		}

		private void GridTrans_DragFillBlockCompleted(object sender, DragFillBlockCompletedEventArgs e)
		{
			if (e.ColumnBegin == e.ColumnEnd && e.RowBegin == e.RowEnd)
			{
				if (e.Direction == FillDirection.Up)
				{
					// Filled rows are marked overridden so SaveRunSetPre copies their new dates.
					// For example, filling up from row 5 with NumberToCopy 2 marks rows 3 and 4.
					for (int i = e.RowBegin - e.NumberToCopy; i < e.RowBegin; i++)
					{
						GridTrans_Sheet1.Cells[i, _or].Value = true;
					}
				}
				else if (e.Direction == FillDirection.Down)
				{
					// For example, filling down from row 5 with NumberToCopy 2 marks rows 6 and 7.
					for (int i = e.RowBegin + 1; i <= e.RowBegin + e.NumberToCopy; i++)
					{
						GridTrans_Sheet1.Cells[i, _or].Value = true;
					}
				}
			}
			// Save and the result reset happen after every completed fill, whether or not it
			// started from a single cell.
			btnTransSave.Enabled = true;
			ClearResults();
			SaveRunSetPre();
		}

		protected override void Dispose(bool disposing)
		{
			// Quick calc is enabled again in module options whenever this control is disposed.
			_IC.ModuleOptions.QuickCalcDisable = false;
			// components is disposed only on an explicit Dispose, not from a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Creates the control tree. At the top are the save, cancel, run-set and filter controls.
		/// In the middle are the upper grid, a button bar and the lower grid, separated by
		/// splitters. At the bottom are the run-to date, method, Process and result boxes. It also
		/// wires most grid and button handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlSingLeMod = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.GridTrans = new FarPoint.Win.Spread.FpSpread();
			this.GridTrans_Sheet1 = new FarPoint.Win.Spread.SheetView();
			this.spltQc2 = new System.Windows.Forms.Splitter();
			this.pnlQcMid = new System.Windows.Forms.Panel();
			this.btnFreeze = new System.Windows.Forms.Button();
			this.btnRemAll = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAddAll = new System.Windows.Forms.Button();
			this.spltrQc = new System.Windows.Forms.Splitter();
			this.GridQCTrans = new FarPoint.Win.Spread.FpSpread();
			this.GridQCTrans_Sheet1 = new FarPoint.Win.Spread.SheetView();
			this.Row17sizer = new System.Windows.Forms.Label();
			this.pnlSaveRuns = new System.Windows.Forms.Panel();
			this.lblQc = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblSaveRuns = new System.Windows.Forms.Label();
			this.btnEdit = new System.Windows.Forms.Button();
			this.cmbSavedRuns = new System.Windows.Forms.ComboBox();
			this.btnCopy = new System.Windows.Forms.Button();
			this.btnTransAddLine = new System.Windows.Forms.Button();
			this.btnTransDeleteLine = new System.Windows.Forms.Button();
			this.lblCurrMod = new System.Windows.Forms.Label();
			this.cmbTransFilter = new System.Windows.Forms.ComboBox();
			this.btnTransCancel = new System.Windows.Forms.Button();
			this.btnTransSave = new System.Windows.Forms.Button();
			this.pnlProcess = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtComputedDefInt = new System.Windows.Forms.TextBox();
			this.txtTranscriptDefInt = new System.Windows.Forms.TextBox();
			this.txtDefIntAdjustment = new System.Windows.Forms.TextBox();
			this.txtComputedOvrInt = new System.Windows.Forms.TextBox();
			this.ddbRunToDate = new IxdaRix.DMIDateBox();
			this.cmbRunMethod = new System.Windows.Forms.ComboBox();
			this.btnProcess = new System.Windows.Forms.Button();
			this.txtTranscriptOvrInt = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtOvrIntAdjustment = new System.Windows.Forms.TextBox();
			this.txtPrincipal = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtResult = new System.Windows.Forms.TextBox();
			this.lblNetDueRf = new System.Windows.Forms.Label();
			this.lblDefInt = new System.Windows.Forms.Label();
			this.lblPrinc = new System.Windows.Forms.Label();
			this.lblOvrInt = new System.Windows.Forms.Label();
			this.pnlSingLeMod.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridTrans)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GridTrans_Sheet1)).BeginInit();
			this.pnlQcMid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridQCTrans)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GridQCTrans_Sheet1)).BeginInit();
			this.pnlSaveRuns.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlProcess.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlSingLeMod
			// 
			this.pnlSingLeMod.Controls.Add(this.panel3);
			this.pnlSingLeMod.Controls.Add(this.pnlSaveRuns);
			this.pnlSingLeMod.Controls.Add(this.pnlProcess);
			this.pnlSingLeMod.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSingLeMod.Location = new System.Drawing.Point(0, 0);
			this.pnlSingLeMod.Name = "pnlSingLeMod";
			this.pnlSingLeMod.Size = new System.Drawing.Size(856, 417);
			this.pnlSingLeMod.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.GridTrans);
			this.panel3.Controls.Add(this.spltQc2);
			this.panel3.Controls.Add(this.pnlQcMid);
			this.panel3.Controls.Add(this.spltrQc);
			this.panel3.Controls.Add(this.GridQCTrans);
			this.panel3.Controls.Add(this.Row17sizer);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 66);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(856, 276);
			this.panel3.TabIndex = 4;
			// 
			// GridTrans
			// 
			this.GridTrans.AccessibleDescription = "GridTrans, Sheet1, Row 0, Column 0, ";
			this.GridTrans.AllowDragFill = true;
			this.GridTrans.BackColor = System.Drawing.Color.Silver;
			this.GridTrans.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridTrans.EditModeReplace = true;
			this.GridTrans.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
			this.GridTrans.Location = new System.Drawing.Point(0, 162);
			this.GridTrans.Name = "GridTrans";
			this.GridTrans.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.GridTrans.ScrollBarTrackPolicy = FarPoint.Win.Spread.ScrollBarTrackPolicy.Vertical;
			this.GridTrans.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
			this.GridTrans_Sheet1});
			this.GridTrans.Size = new System.Drawing.Size(856, 114);
			this.GridTrans.TabIndex = 12;
			this.GridTrans.ClipboardPasting += new FarPoint.Win.Spread.ClipboardPastingEventHandler(this.GridTrans_ClipboardPasting);
			this.GridTrans.ClipboardPasted += new FarPoint.Win.Spread.ClipboardPastedEventHandler(this.GridTrans_ClipboardPasted);
			this.GridTrans.ColumnWidthChanged += new FarPoint.Win.Spread.ColumnWidthChangedEventHandler(this.GridTrans_ColumnWidthChanged);
			this.GridTrans.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.GridTrans_SelectionChanged);
			this.GridTrans.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.GridTrans_Change);
			this.GridTrans.DragFillBlock += new FarPoint.Win.Spread.DragFillBlockEventHandler(this.GridTrans_DragFillBlock);
			this.GridTrans.DragFillBlockCompleted += new FarPoint.Win.Spread.DragFillBlockCompletedEventHandler(this.GridTrans_DragFillBlockCompleted);
			this.GridTrans.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.GridTrans_LeaveCell_1);
			this.GridTrans.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.GridTrans_EnterCell);
			this.GridTrans.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridTrans_CellClick_1);
			this.GridTrans.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.GridTrans_ButtonClicked);
			this.GridTrans.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GridTrans_KeyUp);
			this.GridTrans.SetActiveViewport(0, -1, -1);
			// 
			// GridTrans_Sheet1
			// 
			this.GridTrans_Sheet1.Reset();
			this.GridTrans_Sheet1.SheetName = "Sheet1";
			this.GridTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
			this.GridTrans_Sheet1.ColumnCount = 0;
			this.GridTrans_Sheet1.RowCount = 0;
			this.GridTrans_Sheet1.ActiveColumnIndex = -1;
			this.GridTrans_Sheet1.ActiveRowIndex = -1;
			this.GridTrans_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;
			this.GridTrans_Sheet1.Protect = false;
			this.GridTrans_Sheet1.RowHeader.Columns.Default.Resizable = false;
			this.GridTrans_Sheet1.RowHeader.Visible = false;
			this.GridTrans_Sheet1.Rows.Default.Height = 17F;
			this.GridTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
			// 
			// spltQc2
			// 
			this.spltQc2.Dock = System.Windows.Forms.DockStyle.Top;
			this.spltQc2.Location = new System.Drawing.Point(0, 159);
			this.spltQc2.Name = "spltQc2";
			this.spltQc2.Size = new System.Drawing.Size(856, 3);
			this.spltQc2.TabIndex = 0;
			this.spltQc2.TabStop = false;
			// 
			// pnlQcMid
			// 
			this.pnlQcMid.BackColor = System.Drawing.Color.Gainsboro;
			this.pnlQcMid.Controls.Add(this.btnFreeze);
			this.pnlQcMid.Controls.Add(this.btnRemAll);
			this.pnlQcMid.Controls.Add(this.btnAdd);
			this.pnlQcMid.Controls.Add(this.btnRemove);
			this.pnlQcMid.Controls.Add(this.btnAddAll);
			this.pnlQcMid.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlQcMid.Location = new System.Drawing.Point(0, 129);
			this.pnlQcMid.Name = "pnlQcMid";
			this.pnlQcMid.Size = new System.Drawing.Size(856, 30);
			this.pnlQcMid.TabIndex = 6;
			// 
			// btnFreeze
			// 
			this.btnFreeze.Location = new System.Drawing.Point(629, 3);
			this.btnFreeze.Name = "btnFreeze";
			this.btnFreeze.Size = new System.Drawing.Size(73, 22);
			this.btnFreeze.TabIndex = 11;
			this.btnFreeze.Text = "Freeze";
			this.btnFreeze.UseVisualStyleBackColor = true;
			this.btnFreeze.Click += new System.EventHandler(this.btnFreeze_Click);
			// 
			// btnRemAll
			// 
			this.btnRemAll.Location = new System.Drawing.Point(555, 3);
			this.btnRemAll.Name = "btnRemAll";
			this.btnRemAll.Size = new System.Drawing.Size(73, 22);
			this.btnRemAll.TabIndex = 10;
			this.btnRemAll.Text = "Remove All";
			this.btnRemAll.UseVisualStyleBackColor = true;
			this.btnRemAll.Click += new System.EventHandler(this.btnRemAll_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(104, 3);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(73, 22);
			this.btnAdd.TabIndex = 7;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(481, 3);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(73, 22);
			this.btnRemove.TabIndex = 9;
			this.btnRemove.Text = "Remove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAddAll
			// 
			this.btnAddAll.Location = new System.Drawing.Point(178, 3);
			this.btnAddAll.Name = "btnAddAll";
			this.btnAddAll.Size = new System.Drawing.Size(73, 22);
			this.btnAddAll.TabIndex = 8;
			this.btnAddAll.Text = " Add All";
			this.btnAddAll.UseVisualStyleBackColor = true;
			this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
			// 
			// spltrQc
			// 
			this.spltrQc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(57)))), ((int)(((byte)(117)))));
			this.spltrQc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.spltrQc.Dock = System.Windows.Forms.DockStyle.Top;
			this.spltrQc.Location = new System.Drawing.Point(0, 123);
			this.spltrQc.Name = "spltrQc";
			this.spltrQc.Size = new System.Drawing.Size(856, 6);
			this.spltrQc.TabIndex = 23;
			this.spltrQc.TabStop = false;
			// 
			// GridQCTrans
			// 
			this.GridQCTrans.AccessibleDescription = "GridQCTrans, Sheet1, Row 0, Column 0, ";
			this.GridQCTrans.BackColor = System.Drawing.Color.Silver;
			this.GridQCTrans.Dock = System.Windows.Forms.DockStyle.Top;
			this.GridQCTrans.EditModeReplace = true;
			this.GridQCTrans.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
			this.GridQCTrans.Location = new System.Drawing.Point(0, 0);
			this.GridQCTrans.Name = "GridQCTrans";
			this.GridQCTrans.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.GridQCTrans.ScrollBarTrackPolicy = FarPoint.Win.Spread.ScrollBarTrackPolicy.Vertical;
			this.GridQCTrans.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
			this.GridQCTrans_Sheet1});
			this.GridQCTrans.Size = new System.Drawing.Size(856, 123);
			this.GridQCTrans.TabIndex = 5;
			this.GridQCTrans.ColumnWidthChanged += new FarPoint.Win.Spread.ColumnWidthChangedEventHandler(this.GridQCTrans_ColumnWidthChanged);
			this.GridQCTrans.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.GridQCTrans_SelectionChanged);
			this.GridQCTrans.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridQCTrans_CellClick);
			this.GridQCTrans.SetActiveViewport(0, -1, -1);
			// 
			// GridQCTrans_Sheet1
			// 
			this.GridQCTrans_Sheet1.Reset();
			this.GridQCTrans_Sheet1.SheetName = "Sheet1";
			this.GridQCTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
			this.GridQCTrans_Sheet1.ColumnCount = 0;
			this.GridQCTrans_Sheet1.RowCount = 0;
			this.GridQCTrans_Sheet1.ActiveColumnIndex = -1;
			this.GridQCTrans_Sheet1.ActiveRowIndex = -1;
			this.GridQCTrans_Sheet1.AutoCalculation = false;
			this.GridQCTrans_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;
			this.GridQCTrans_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
			this.GridQCTrans_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ExtendedSelect;
			this.GridQCTrans_Sheet1.RowHeader.Columns.Default.Resizable = false;
			this.GridQCTrans_Sheet1.RowHeader.Visible = false;
			this.GridQCTrans_Sheet1.Rows.Default.Height = 17F;
			this.GridQCTrans_Sheet1.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
			this.GridQCTrans_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
			this.GridQCTrans_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
			this.GridQCTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
			// 
			// Row17sizer
			// 
			this.Row17sizer.Location = new System.Drawing.Point(293, 76);
			this.Row17sizer.Name = "Row17sizer";
			this.Row17sizer.Size = new System.Drawing.Size(20, 18);
			this.Row17sizer.TabIndex = 24;
			this.Row17sizer.Text = "label1";
			// 
			// pnlSaveRuns
			// 
			this.pnlSaveRuns.BackColor = System.Drawing.Color.Gainsboro;
			this.pnlSaveRuns.Controls.Add(this.lblQc);
			this.pnlSaveRuns.Controls.Add(this.panel1);
			this.pnlSaveRuns.Controls.Add(this.lblCurrMod);
			this.pnlSaveRuns.Controls.Add(this.cmbTransFilter);
			this.pnlSaveRuns.Controls.Add(this.btnTransCancel);
			this.pnlSaveRuns.Controls.Add(this.btnTransSave);
			this.pnlSaveRuns.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSaveRuns.Location = new System.Drawing.Point(0, 0);
			this.pnlSaveRuns.Name = "pnlSaveRuns";
			this.pnlSaveRuns.Size = new System.Drawing.Size(856, 66);
			this.pnlSaveRuns.TabIndex = 0;
			// 
			// lblQc
			// 
			this.lblQc.AutoSize = true;
			this.lblQc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblQc.Location = new System.Drawing.Point(63, 10);
			this.lblQc.Name = "lblQc";
			this.lblQc.Size = new System.Drawing.Size(69, 13);
			this.lblQc.TabIndex = 35;
			this.lblQc.Text = "Quick Calc";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.lblSaveRuns);
			this.panel1.Controls.Add(this.btnEdit);
			this.panel1.Controls.Add(this.cmbSavedRuns);
			this.panel1.Controls.Add(this.btnCopy);
			this.panel1.Controls.Add(this.btnTransAddLine);
			this.panel1.Controls.Add(this.btnTransDeleteLine);
			this.panel1.Location = new System.Drawing.Point(154, 6);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(542, 32);
			this.panel1.TabIndex = 2;
			// 
			// lblSaveRuns
			// 
			this.lblSaveRuns.AutoSize = true;
			this.lblSaveRuns.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSaveRuns.Location = new System.Drawing.Point(6, 7);
			this.lblSaveRuns.Name = "lblSaveRuns";
			this.lblSaveRuns.Size = new System.Drawing.Size(185, 13);
			this.lblSaveRuns.TabIndex = 30;
			this.lblSaveRuns.Text = "Saved Runs for Current Module";
			// 
			// btnEdit
			// 
			this.btnEdit.Image = InterestNet.Properties.Resources.PenAndDoc;
			this.btnEdit.Location = new System.Drawing.Point(448, 2);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(26, 26);
			this.btnEdit.TabIndex = 2;
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// cmbSavedRuns
			// 
			this.cmbSavedRuns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSavedRuns.FormattingEnabled = true;
			this.cmbSavedRuns.Items.AddRange(new object[] {
			"Temp Work"});
			this.cmbSavedRuns.Location = new System.Drawing.Point(197, 4);
			this.cmbSavedRuns.Name = "cmbSavedRuns";
			this.cmbSavedRuns.Size = new System.Drawing.Size(217, 21);
			this.cmbSavedRuns.TabIndex = 0;
			this.cmbSavedRuns.SelectedIndexChanged += new System.EventHandler(this.cmbSavedRuns_SelectedIndexChanged);
			this.cmbSavedRuns.DropDownClosed += new System.EventHandler(this.cmbSavedRuns_DropDownClosed);
			// 
			// btnCopy
			// 
			this.btnCopy.Image = InterestNet.Properties.Resources.copy;
			this.btnCopy.Location = new System.Drawing.Point(476, 2);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(26, 26);
			this.btnCopy.TabIndex = 3;
			this.btnCopy.UseVisualStyleBackColor = true;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnTransAddLine
			// 
			this.btnTransAddLine.Image = InterestNet.Properties.Resources.add;
			this.btnTransAddLine.Location = new System.Drawing.Point(420, 2);
			this.btnTransAddLine.Name = "btnTransAddLine";
			this.btnTransAddLine.Size = new System.Drawing.Size(26, 26);
			this.btnTransAddLine.TabIndex = 1;
			this.btnTransAddLine.UseVisualStyleBackColor = true;
			this.btnTransAddLine.Click += new System.EventHandler(this.btnTransAddLine_Click);
			// 
			// btnTransDeleteLine
			// 
			this.btnTransDeleteLine.Image = InterestNet.Properties.Resources.delete;
			this.btnTransDeleteLine.Location = new System.Drawing.Point(505, 2);
			this.btnTransDeleteLine.Name = "btnTransDeleteLine";
			this.btnTransDeleteLine.Size = new System.Drawing.Size(26, 26);
			this.btnTransDeleteLine.TabIndex = 4;
			this.btnTransDeleteLine.UseVisualStyleBackColor = true;
			this.btnTransDeleteLine.Click += new System.EventHandler(this.btnTransDeleteLine_Click);
			// 
			// lblCurrMod
			// 
			this.lblCurrMod.BackColor = System.Drawing.Color.Transparent;
			this.lblCurrMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCurrMod.Location = new System.Drawing.Point(3, 47);
			this.lblCurrMod.Name = "lblCurrMod";
			this.lblCurrMod.Size = new System.Drawing.Size(435, 13);
			this.lblCurrMod.TabIndex = 3;
			this.lblCurrMod.Text = "[Selected Module......might not have this]";
			// 
			// cmbTransFilter
			// 
			this.cmbTransFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTransFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbTransFilter.FormattingEnabled = true;
			this.cmbTransFilter.IntegralHeight = false;
			this.cmbTransFilter.Items.AddRange(new object[] {
			"Show All",
			"Original Only",
			"Included Only",
			"Included & Interest",
			"Tax Only"});
			this.cmbTransFilter.Location = new System.Drawing.Point(704, 36);
			this.cmbTransFilter.Name = "cmbTransFilter";
			this.cmbTransFilter.Size = new System.Drawing.Size(133, 23);
			this.cmbTransFilter.TabIndex = 3;
			this.cmbTransFilter.SelectedIndexChanged += new System.EventHandler(this.cmbTransFilter_SelectedIndexChanged);
			this.cmbTransFilter.DropDownClosed += new System.EventHandler(this.cmbTransFilter_DropDownClosed);
			// 
			// btnTransCancel
			// 
			this.btnTransCancel.Image = InterestNet.Properties.Resources.CancelSave;
			this.btnTransCancel.Location = new System.Drawing.Point(31, 3);
			this.btnTransCancel.Name = "btnTransCancel";
			this.btnTransCancel.Size = new System.Drawing.Size(26, 26);
			this.btnTransCancel.TabIndex = 1;
			this.btnTransCancel.UseVisualStyleBackColor = true;
			this.btnTransCancel.Click += new System.EventHandler(this.btnTransCancel_Click);
			// 
			// btnTransSave
			// 
			this.btnTransSave.Image = InterestNet.Properties.Resources.SaveBlue;
			this.btnTransSave.Location = new System.Drawing.Point(4, 3);
			this.btnTransSave.Name = "btnTransSave";
			this.btnTransSave.Size = new System.Drawing.Size(26, 26);
			this.btnTransSave.TabIndex = 0;
			this.btnTransSave.UseVisualStyleBackColor = true;
			this.btnTransSave.Click += new System.EventHandler(this.btnTransSave_Click);
			// 
			// pnlProcess
			// 
			this.pnlProcess.BackColor = System.Drawing.Color.Gainsboro;
			this.pnlProcess.Controls.Add(this.label4);
			this.pnlProcess.Controls.Add(this.label5);
			this.pnlProcess.Controls.Add(this.label6);
			this.pnlProcess.Controls.Add(this.txtComputedDefInt);
			this.pnlProcess.Controls.Add(this.txtTranscriptDefInt);
			this.pnlProcess.Controls.Add(this.txtDefIntAdjustment);
			this.pnlProcess.Controls.Add(this.txtComputedOvrInt);
			this.pnlProcess.Controls.Add(this.ddbRunToDate);
			this.pnlProcess.Controls.Add(this.cmbRunMethod);
			this.pnlProcess.Controls.Add(this.btnProcess);
			this.pnlProcess.Controls.Add(this.txtTranscriptOvrInt);
			this.pnlProcess.Controls.Add(this.label2);
			this.pnlProcess.Controls.Add(this.txtOvrIntAdjustment);
			this.pnlProcess.Controls.Add(this.txtPrincipal);
			this.pnlProcess.Controls.Add(this.label3);
			this.pnlProcess.Controls.Add(this.txtResult);
			this.pnlProcess.Controls.Add(this.lblNetDueRf);
			this.pnlProcess.Controls.Add(this.lblDefInt);
			this.pnlProcess.Controls.Add(this.lblPrinc);
			this.pnlProcess.Controls.Add(this.lblOvrInt);
			this.pnlProcess.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlProcess.Location = new System.Drawing.Point(0, 342);
			this.pnlProcess.Name = "pnlProcess";
			this.pnlProcess.Size = new System.Drawing.Size(856, 75);
			this.pnlProcess.TabIndex = 13;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point(333, 9);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(98, 13);
			this.label4.TabIndex = 43;
			this.label4.Text = "Computed Interest\r\n";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Location = new System.Drawing.Point(436, 9);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(92, 13);
			this.label5.TabIndex = 44;
			this.label5.Text = "Transcript Interest";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Location = new System.Drawing.Point(535, 9);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(97, 13);
			this.label6.TabIndex = 45;
			this.label6.Text = "Interest Adjustment";
			// 
			// txtComputedDefInt
			// 
			this.txtComputedDefInt.BackColor = System.Drawing.SystemColors.Window;
			this.txtComputedDefInt.Location = new System.Drawing.Point(330, 25);
			this.txtComputedDefInt.Name = "txtComputedDefInt";
			this.txtComputedDefInt.ReadOnly = true;
			this.txtComputedDefInt.Size = new System.Drawing.Size(97, 20);
			this.txtComputedDefInt.TabIndex = 42;
			this.txtComputedDefInt.TabStop = false;
			this.txtComputedDefInt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtTranscriptDefInt
			// 
			this.txtTranscriptDefInt.BackColor = System.Drawing.SystemColors.Window;
			this.txtTranscriptDefInt.Location = new System.Drawing.Point(433, 25);
			this.txtTranscriptDefInt.Name = "txtTranscriptDefInt";
			this.txtTranscriptDefInt.ReadOnly = true;
			this.txtTranscriptDefInt.Size = new System.Drawing.Size(97, 20);
			this.txtTranscriptDefInt.TabIndex = 40;
			this.txtTranscriptDefInt.TabStop = false;
			this.txtTranscriptDefInt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtDefIntAdjustment
			// 
			this.txtDefIntAdjustment.BackColor = System.Drawing.SystemColors.Window;
			this.txtDefIntAdjustment.ForeColor = System.Drawing.Color.Red;
			this.txtDefIntAdjustment.Location = new System.Drawing.Point(536, 25);
			this.txtDefIntAdjustment.Name = "txtDefIntAdjustment";
			this.txtDefIntAdjustment.ReadOnly = true;
			this.txtDefIntAdjustment.Size = new System.Drawing.Size(97, 20);
			this.txtDefIntAdjustment.TabIndex = 41;
			this.txtDefIntAdjustment.TabStop = false;
			this.txtDefIntAdjustment.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtComputedOvrInt
			// 
			this.txtComputedOvrInt.BackColor = System.Drawing.SystemColors.Window;
			this.txtComputedOvrInt.Location = new System.Drawing.Point(330, 49);
			this.txtComputedOvrInt.Name = "txtComputedOvrInt";
			this.txtComputedOvrInt.ReadOnly = true;
			this.txtComputedOvrInt.Size = new System.Drawing.Size(97, 20);
			this.txtComputedOvrInt.TabIndex = 39;
			this.txtComputedOvrInt.TabStop = false;
			this.txtComputedOvrInt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ddbRunToDate
			// 
			this.ddbRunToDate.BeepOnError = false;
			this.ddbRunToDate.DmiBlankDateAllowed = false;
			this.ddbRunToDate.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
			this.ddbRunToDate.HidePromptOnLeave = false;
			this.ddbRunToDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
			this.ddbRunToDate.IRSDate = true;
			this.ddbRunToDate.Location = new System.Drawing.Point(53, 6);
			this.ddbRunToDate.Mask = "00/00/0000";
			this.ddbRunToDate.MaxLength = 10;
			this.ddbRunToDate.Name = "ddbRunToDate";
			this.ddbRunToDate.PeriodValue = false;
			this.ddbRunToDate.PromptChar = ' ';
			this.ddbRunToDate.Size = new System.Drawing.Size(80, 20);
			this.ddbRunToDate.TabIndex = 14;
			this.ddbRunToDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ddbRunToDate.ValidatingType = null;
			this.ddbRunToDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbRunToDate_DmiInvalidDate);
			this.ddbRunToDate.TextChanged += new System.EventHandler(this.ddbRunToDate_TextChanged);
			// 
			// cmbRunMethod
			// 
			this.cmbRunMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRunMethod.FormattingEnabled = true;
			this.cmbRunMethod.Items.AddRange(new object[] {
			"IRS Default",
			"Custom FED Run Method"});
			this.cmbRunMethod.Location = new System.Drawing.Point(79, 48);
			this.cmbRunMethod.Name = "cmbRunMethod";
			this.cmbRunMethod.Size = new System.Drawing.Size(177, 21);
			this.cmbRunMethod.TabIndex = 16;
			this.cmbRunMethod.SelectedValueChanged += new System.EventHandler(this.cmbRunMethod_SelectedValueChanged);
			// 
			// btnProcess
			// 
			this.btnProcess.Location = new System.Drawing.Point(3, 46);
			this.btnProcess.Name = "btnProcess";
			this.btnProcess.Size = new System.Drawing.Size(70, 23);
			this.btnProcess.TabIndex = 15;
			this.btnProcess.Text = "Process";
			this.btnProcess.UseVisualStyleBackColor = true;
			this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
			// 
			// txtTranscriptOvrInt
			// 
			this.txtTranscriptOvrInt.BackColor = System.Drawing.SystemColors.Window;
			this.txtTranscriptOvrInt.Location = new System.Drawing.Point(433, 49);
			this.txtTranscriptOvrInt.Name = "txtTranscriptOvrInt";
			this.txtTranscriptOvrInt.ReadOnly = true;
			this.txtTranscriptOvrInt.Size = new System.Drawing.Size(97, 20);
			this.txtTranscriptOvrInt.TabIndex = 31;
			this.txtTranscriptOvrInt.TabStop = false;
			this.txtTranscriptOvrInt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(5, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 13);
			this.label2.TabIndex = 25;
			this.label2.Text = "Run To";
			// 
			// txtOvrIntAdjustment
			// 
			this.txtOvrIntAdjustment.BackColor = System.Drawing.SystemColors.Window;
			this.txtOvrIntAdjustment.ForeColor = System.Drawing.Color.Red;
			this.txtOvrIntAdjustment.Location = new System.Drawing.Point(536, 49);
			this.txtOvrIntAdjustment.Name = "txtOvrIntAdjustment";
			this.txtOvrIntAdjustment.ReadOnly = true;
			this.txtOvrIntAdjustment.Size = new System.Drawing.Size(97, 20);
			this.txtOvrIntAdjustment.TabIndex = 33;
			this.txtOvrIntAdjustment.TabStop = false;
			this.txtOvrIntAdjustment.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtPrincipal
			// 
			this.txtPrincipal.BackColor = System.Drawing.SystemColors.Window;
			this.txtPrincipal.ForeColor = System.Drawing.Color.Red;
			this.txtPrincipal.Location = new System.Drawing.Point(639, 48);
			this.txtPrincipal.Name = "txtPrincipal";
			this.txtPrincipal.ReadOnly = true;
			this.txtPrincipal.Size = new System.Drawing.Size(97, 20);
			this.txtPrincipal.TabIndex = 35;
			this.txtPrincipal.TabStop = false;
			this.txtPrincipal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(126, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(66, 13);
			this.label3.TabIndex = 27;
			this.label3.Text = "Run Method";
			// 
			// txtResult
			// 
			this.txtResult.BackColor = System.Drawing.SystemColors.Window;
			this.txtResult.ForeColor = System.Drawing.Color.Red;
			this.txtResult.Location = new System.Drawing.Point(742, 48);
			this.txtResult.Name = "txtResult";
			this.txtResult.ReadOnly = true;
			this.txtResult.Size = new System.Drawing.Size(97, 20);
			this.txtResult.TabIndex = 37;
			this.txtResult.TabStop = false;
			this.txtResult.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblNetDueRf
			// 
			this.lblNetDueRf.AutoSize = true;
			this.lblNetDueRf.BackColor = System.Drawing.Color.Transparent;
			this.lblNetDueRf.Location = new System.Drawing.Point(806, 32);
			this.lblNetDueRf.Name = "lblNetDueRf";
			this.lblNetDueRf.Size = new System.Drawing.Size(31, 13);
			this.lblNetDueRf.TabIndex = 38;
			this.lblNetDueRf.Text = "Total";
			// 
			// lblDefInt
			// 
			this.lblDefInt.AutoSize = true;
			this.lblDefInt.BackColor = System.Drawing.Color.Transparent;
			this.lblDefInt.Location = new System.Drawing.Point(270, 32);
			this.lblDefInt.Name = "lblDefInt";
			this.lblDefInt.Size = new System.Drawing.Size(57, 13);
			this.lblDefInt.TabIndex = 32;
			this.lblDefInt.Text = "Deficiency";
			this.lblDefInt.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblPrinc
			// 
			this.lblPrinc.AutoSize = true;
			this.lblPrinc.BackColor = System.Drawing.Color.Transparent;
			this.lblPrinc.Location = new System.Drawing.Point(686, 32);
			this.lblPrinc.Name = "lblPrinc";
			this.lblPrinc.Size = new System.Drawing.Size(47, 13);
			this.lblPrinc.TabIndex = 36;
			this.lblPrinc.Text = "Principal";
			// 
			// lblOvrInt
			// 
			this.lblOvrInt.AutoSize = true;
			this.lblOvrInt.BackColor = System.Drawing.Color.Transparent;
			this.lblOvrInt.Location = new System.Drawing.Point(259, 55);
			this.lblOvrInt.Name = "lblOvrInt";
			this.lblOvrInt.Size = new System.Drawing.Size(70, 13);
			this.lblOvrInt.TabIndex = 34;
			this.lblOvrInt.Text = "Overpayment";
			this.lblOvrInt.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// QuickCalcCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlSingLeMod);
			this.Name = "QuickCalcCtrl";
			this.Size = new System.Drawing.Size(856, 417);
			this.Load += new System.EventHandler(this.QuickCalcCtrl_Load);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.QuickCalcCtrl_Validating);
			this.pnlSingLeMod.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridTrans)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GridTrans_Sheet1)).EndInit();
			this.pnlQcMid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridQCTrans)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GridQCTrans_Sheet1)).EndInit();
			this.pnlSaveRuns.ResumeLayout(false);
			this.pnlSaveRuns.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.pnlProcess.ResumeLayout(false);
			this.pnlProcess.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
