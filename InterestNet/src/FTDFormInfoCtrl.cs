/*
 * A WinForms user control that shows form data for one tax period in two FarPoint Spread grids: a
 * general-information tab and a calculation tab. The host sets PenNo, TaxPeriod and the other
 * number properties, then calls LoadControl. LoadControl picks the form type from PenNo and a
 * layout year from TaxPeriod, then builds fresh data tables and reads data into them. It then
 * calls SetGrids to size and format both grids for that type and year, and finally fills the
 * general grid and the calculation grid for that type. Row counts, cell types and which cells can
 * be edited all depend on the state set earlier in LoadControl, so SetGrids relies on that order.
 * The DataChanged property keeps the Save button in step with whether there are unsaved edits.
 */
namespace InterestNet
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using ApplicationFeatures = InterestNet.Features;


	/// <summary>
	/// Summary description for FTDFormInfoCtrl.
	/// </summary>
	public partial class FTDFormInfoCtrl : System.Windows.Forms.UserControl
	{
		#region Private data members
		private IContainer components;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.TabControl tbControl;
		private System.Windows.Forms.TabPage PgGeneralInfo;
		private System.Windows.Forms.TabPage PgCalculationInfo;
		private FarPoint.Win.Spread.FpSpread sprdGeneral;
		private FarPoint.Win.Spread.SheetView sprdGeneral_Sheet1;
		private FarPoint.Win.Spread.FpSpread sprdCalculate;
		private FarPoint.Win.Spread.SheetView sprdCalculate_Sheet1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel pnlTabCntrl;
		/// <summary>
		/// These hidden sizer labels hold widths only; SetGrids copies their Width values onto grid
		/// columns, so changing a label's width in the designer changes the matching column.
		/// </summary>
		private System.Windows.Forms.Label col350h20sizer;
		private System.Windows.Forms.Label col366sizer;
		private System.Windows.Forms.Label col25sizer;
		private System.Windows.Forms.Label col326sizer;
		private System.Windows.Forms.Label col125sizer;
		private System.Windows.Forms.Label col90sizer;
		#endregion

		public event FTDFormInfoCtrl.FindOptClicked findOpt;
		public event FTDFormInfoCtrl.SaveData SaveFormInfo;
		public event FTDFormInfoCtrl.CancelExitDlgt CancelExit;
		public event FTDFormInfoCtrl.CloseDlgt Close;

		#region Properties
		public IntNetCtrls IC
		{
			get { return this._IC; }
			set { this._IC = value; }
		}

		public int ModNo
		{
			get { return this._modNo; }
			set { this._modNo = value; }
		}

		public int PenNo
		{
			get { return this._penNo; }
			set { this._penNo = value; }
		}

		public int CalcNo
		{
			get { return this._calcNo; }
			set { this._calcNo = value; }
		}

		public string TaxPeriod
		{
			get { return this._taxPeriod; }
			set { this._taxPeriod = value; }
		}

		/// <summary>
		/// The setter always sets btnSave.Enabled to the new flag value, so true enables Save and
		/// false disables it. LoadControl disables Save directly without touching this flag.
		/// </summary>
		public bool DataChanged
		{
			get { return this._dataChanged; }
			set
			{
				this._dataChanged = value;
				if (this._dataChanged)
				{
					btnSave.Enabled = true;
				}
				else
				{
					btnSave.Enabled = false;
				}
			}
		}
		#endregion

		#region Private data members (2nd part)
		private InterestNetSingleton.IntNetAppObj _ind;
		private IntNetCtrls _IC;
		/// <summary>
		/// Used as LockBackColor on both sheets, so locked, read-only cells are painted Gainsboro
		/// while editable cells keep their normal color.
		/// </summary>
		private Color _colorDisabled = Color.Gainsboro;
		private Color _colorInput = Color.White;
		private int _modNo;
		private int _penNo;
		private int _calcNo;
		private int _invalidData;

		private bool _genButtonClick;
		private bool _calcButtonClick;

		private TypedDataSets.FTDData _ftdData;
		private TypedDataSets.dsPenFTD.PenFTDFormDetailDataTable _dtDetail;
		private TypedDataSets.FTDData.FieldMapDataTable _fieldMap;

		private bool _dataChanged;
		#endregion

		#region Constructors
		/// <summary>
		/// InitializeComponent must run first, because every following line reaches into the grids,
		/// sheets and buttons that it creates.
		/// </summary>
		public FTDFormInfoCtrl()
		{
			InitializeComponent();
			//Bug69175
			ButtonIconsizer.SizeIcons(this);
			//End of Bug69175

			//BUG57552
			ButtonIconsizer.SetFontSize(this);
			//End of BUG57552

			this.sprdCalculate.InterfaceRenderer = null;
			// The same renderer and sheet settings are applied to both grids, so the two tabs look
			// alike.
			this.sprdCalculate.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
			this.sprdCalculate.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
			this.sprdCalculate.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
			this.sprdCalculate.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
			this.sprdCalculate.HorizontalScrollBar.Renderer = null;
			this.sprdCalculate.VerticalScrollBar.Renderer = null;
			this.sprdCalculate_Sheet1.GrayAreaBackColor = Color.White;
			// Turning off DataAuto sizing, cell types and headings stops a bound data source from
			// overriding the widths, cell types and headings that SetGrids sets.
			this.sprdCalculate_Sheet1.DataAutoSizeColumns = false;
			this.sprdCalculate_Sheet1.DataAutoCellTypes = false;
			this.sprdCalculate_Sheet1.DataAutoHeadings = false;

			this.sprdGeneral.InterfaceRenderer = null;
			this.sprdGeneral.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
			this.sprdGeneral.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
			this.sprdGeneral.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
			this.sprdGeneral.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
			this.sprdGeneral.HorizontalScrollBar.Renderer = null;
			this.sprdGeneral.VerticalScrollBar.Renderer = null;
			this.sprdGeneral_Sheet1.GrayAreaBackColor = Color.White;
			this.sprdGeneral_Sheet1.DataAutoSizeColumns = false;
			this.sprdGeneral_Sheet1.DataAutoCellTypes = false;
			this.sprdGeneral_Sheet1.DataAutoHeadings = false;

			this._ind = InterestNetSingleton.IntNetAppObj.Instance;
			// Uses a four-digit year format if either feature is enabled for the application, and
			// a two-digit year otherwise; for example, 31 March 2013 gives "03/31/2013" or
			// "03/31/13".
			this._dateFormat = (this._ind.Features.Contains(ApplicationFeatures.RemittanceAdvice) || this._ind.Features.Contains(ApplicationFeatures.RAISubLedgerDetailExtract)) ? "MM/dd/yyyy" : "MM/dd/yy";
		}
		#endregion

		/// <summary>
		/// The enum names begin with the three characters "Frm", so ToString().Substring(3) gives
		/// the bare form number used in the title.
		/// </summary>
		private enum FormType { Frm940 = 104000, Frm941 = 104001, Frm943 = 104002, Frm945 = 104003 };
		string _taxPeriod = "";


		//bug59039
		private object _selectedCountryCode = "US";
		#region Public methods
		/// <summary>
		/// The steps must run in this order: the form type, year and designee flag must be set
		/// before SetGrids reads them, and the grids must be laid out before the Load methods write
		/// into them.
		/// </summary>
		public void LoadControl()
		{
			// Save starts disabled and stays that way until the DataChanged setter enables it.
			this.btnSave.Enabled = false;

			this.LoadFieldMap();

			this._ftdData = new TypedDataSets.FTDData();

			// Only the 941 and 943 plugin numbers are matched; any other PenNo, including an
			// unknown one, is treated as Form 945.
			this._frmType = _penNo == (int)HGlobal.Enums.FormsPlugins.Frm941 ? FormType.Frm941 :
							_penNo == (int)HGlobal.Enums.FormsPlugins.Frm943 ? FormType.Frm943 : FormType.Frm945;

			// For example, with Frm943 and a period of "12/31/2010", the title reads "Form 943 -
			// Form Information for Period 12/31/2010".
			this.lblTitle.Text = "Form " + _frmType.ToString().Substring(3) + " - Form Information for Period " + this._taxPeriod;

			//BUG 60726 Set the tab order begin
			this.tbControl.SelectTab(this.PgCalculationInfo);
			//End of BUG 60726 End

			this._formYear = Convert.ToInt32(this._taxPeriod.Substring(6, 4));

			//The FTD text file layout for Form 941 does not have any designee info
			//for y2K and earlier files.
			if (_penNo != (int)HGlobal.Enums.FormsPlugins.Frm941) this._showDesignee = this._formYear > 2000;
			else this._showDesignee = this._formYear > 2001;

			// Form Years 2014 and later follow the same cell location as Form Year 2013;
			if (this._formYear > 2013)
			{
				// The year comes from characters 6 to 9 of TaxPeriod, so "12/31/2015" gives 2015,
				// and a string shorter than 10 characters throws. The designee flag was already
				// set from the real year, but SetGrids and the Load methods only see the clamped
				// year, so their ">= 2013" branches only ever get 2013.
				this._formYear = 2013;
			}

			// A new table is created on each call, so calling LoadControl again starts with an
			// empty table instead of adding rows to the old data.
			this._dtGeneral = new TypedDataSets.dsPenFTD.PenFTDFormGeneralDataTable();
			this.GetGeneralInfo();

			this._dtDetail = new TypedDataSets.dsPenFTD.PenFTDFormDetailDataTable();
			this.GetCalculationInfo();

			//Now set up the grids
			this.SetGrids();

			//Finally, pass calculation totals to 941 calcs array 
			//or to 943/945 calcs array from recordset ranges
			this.LoadGeneralForm();

			// The same three-way choice as the form-type selection, so an unrecognized PenNo takes
			// the 945 path here as well.
			if (_frmType == FormType.Frm941) this.Load941calcs();
			else if (_frmType == FormType.Frm943) this.Load943Calcs();
			else this.Load945Calcs();
		}

		/// <summary>
		/// Public, but depends on _frmType, _formYear and _showDesignee, which LoadControl sets; if
		/// it is called before LoadControl, the layout comes from default field values.
		/// </summary>
		public void SetGrids()
		{
			this.sprdGeneral.AllowDragDrop = false;
			this.sprdGeneral.AllowDragFill = false;
			this.sprdGeneral.AllowColumnMove = false;
			this.sprdGeneral.AllowRowMove = false;
			this.sprdGeneral.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
			this.sprdGeneral.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;
			this.sprdGeneral.EditModePermanent = false;
			this.sprdGeneral.EditModeReplace = true;
			this.sprdGeneral.SelectionBlockOptions = FarPoint.Win.Spread.SelectionBlockOptions.None;
			FarPoint.Win.Spread.InputMap inputMap1 = new FarPoint.Win.Spread.InputMap();
			// The InputMap created on the line above is replaced at once by the grid's own focused
			// map. Each Put call changes how the grid handles that key: Enter, Tab and the arrow
			// keys move to the next or previous cell, wrapping at the end of a row or column.
			inputMap1 = this.sprdGeneral.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenFocused);
			inputMap1.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Return, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
			inputMap1.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Tab, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
			inputMap1.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Tab, Keys.ShiftKey), FarPoint.Win.Spread.SpreadActions.MoveToPreviousColumnWrap);
			inputMap1.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Right, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
			inputMap1.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Left, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToPreviousColumnWrap);
			inputMap1.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Up, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToPreviousRowWrap);
			inputMap1.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Down, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextRowWrap);

			this.sprdGeneral_Sheet1.LockBackColor = this._colorDisabled;

			//Set up the layout for the general tab
			if (this._frmType == FormType.Frm941) // 941
			{
				// For Form 941, designee fields exist only after 2001. So 2001 gives 15 rows, 2002
				// to 2004 gives 19, 2005 to 2007 gives 28, and 2008 or later gives 29.
				if (this._formYear < 2005) this.sprdGeneral_Sheet1.RowCount = (this._showDesignee) ? 19 : 15;
				else this.sprdGeneral_Sheet1.RowCount = (this._formYear < 2008) ? 28 : 29;
			}
			else if (this._frmType == FormType.Frm943) // 943
			{
				// Form 943 starts with 17 rows if the year is after 2000 and 13 rows otherwise,
				// then adds rows for newer layouts: 2010 gives 17 + 11 = 28, and any year from
				// 2013 on, clamped to 2013, gives 17 + 12 = 29.
				this.sprdGeneral_Sheet1.RowCount = (this._showDesignee) ? 17 : 13;
				if (this._formYear.Between(2008, 2012)) this.sprdGeneral_Sheet1.RowCount += 11;
				else if (this._formYear >= 2013) this.sprdGeneral_Sheet1.RowCount += 12;
			}
			else if (this._frmType == FormType.Frm945) // 945
			{
				// Form 945 uses the same row arithmetic as 943; for example, 1999 gives 13 rows,
				// since it has no designee fields and no extra rows are added.
				this.sprdGeneral_Sheet1.RowCount = (this._showDesignee) ? 17 : 13;
				if (this._formYear.Between(2008, 2012)) this.sprdGeneral_Sheet1.RowCount += 11;
				else if (this._formYear >= 2013) this.sprdGeneral_Sheet1.RowCount += 12;
			}

			// The three columns are indexed by GeneralField. The row-number column stays in the
			// sheet but is hidden, so only the description and value columns are shown.
			this.sprdGeneral_Sheet1.ColumnCount = 3;
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.RowNo].Visible = false;
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Description].Visible = true;
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Value].Visible = true;

			//Cell types
			FarPoint.Win.Spread.CellType.TextCellType textCell = new FarPoint.Win.Spread.CellType.TextCellType();
			// Values in the general grid are text limited to 50 characters, so numbers typed there
			// are not range-checked the way numCell values are.
			textCell.MaxLength = 50;

			FarPoint.Win.Spread.CellType.NumberCellType numCell = new FarPoint.Win.Spread.CellType.NumberCellType();
			// Money cells accept 0 to 99,999,999,999.99, shown with two decimals and comma
			// separators, for example 1234567.5 shows as 1,234,567.50.
			numCell.MaximumValue = 99999999999.99;
			numCell.MinimumValue = 0;
			numCell.Separator = ",";
			numCell.ShowSeparator = true;
			numCell.DecimalPlaces = 2;
			numCell.NegativeRed = true;
			numCell.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.Minus;

			FarPoint.Win.Spread.CellType.NumberCellType zeroDecimal = new FarPoint.Win.Spread.CellType.NumberCellType();
			// Bug 58035: FTD Form Error - Number of Employees columns
			zeroDecimal.DecimalPlaces = 0;
			zeroDecimal.MaximumValue = 99999999999.0;
			zeroDecimal.MinimumValue = -99999999999.0;

			// The whole-number cell type goes only on the hidden row-number column of the general
			// sheet.
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.RowNo].CellType = zeroDecimal;
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Description].CellType = textCell;
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Value].CellType = textCell;

			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Description].Width = col350h20sizer.Width;
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Value].Width = col366sizer.Width;

			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Description].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Value].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;

			// In the general grid, only the value column can be edited; the descriptions are
			// locked and painted in the disabled color.
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Description].Locked = true;
			this.sprdGeneral_Sheet1.Columns[(int)GeneralField.Value].Locked = false;

			//----------------------------------------

			this.sprdCalculate.AllowDragDrop = false;
			// The calculation grid gets the same drag, move, scroll, edit and key-navigation
			// settings as the general grid.
			this.sprdCalculate.AllowDragFill = false;
			this.sprdCalculate.AllowColumnMove = false;
			this.sprdCalculate.AllowRowMove = false;
			this.sprdCalculate.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
			this.sprdCalculate.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;
			this.sprdCalculate.EditModePermanent = false;
			this.sprdCalculate.EditModeReplace = true;
			this.sprdCalculate.SelectionBlockOptions = FarPoint.Win.Spread.SelectionBlockOptions.None;
			FarPoint.Win.Spread.InputMap inputMap2 = new FarPoint.Win.Spread.InputMap();
			inputMap2 = this.sprdCalculate.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenFocused);
			inputMap2.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Return, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
			inputMap2.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Tab, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
			inputMap2.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Tab, Keys.ShiftKey), FarPoint.Win.Spread.SpreadActions.MoveToPreviousColumnWrap);
			inputMap2.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Right, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
			inputMap2.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Left, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToPreviousColumnWrap);
			inputMap2.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Up, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToPreviousRowWrap);
			inputMap2.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Down, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextRowWrap);

			// The row counts that follow depend on form type and year. For example, 941 for 2009
			// gives 19 rows and 941 for 2011 gives 24, while 943 for 2010 gives 21 but 2011 drops
			// back to 12. 945 for 2015, with the year clamped to 2013, gives 5.
			this.sprdCalculate_Sheet1.LockBackColor = this._colorDisabled;

			// Set up the layout for the Calculate tab
			this.sprdCalculate_Sheet1.ColumnCount = 6;

			// Layouts vary by year
			if (this._frmType == FormType.Frm941 && this._formYear < 2005) this.sprdCalculate_Sheet1.RowCount = 18;
			else if (this._frmType == FormType.Frm941 && this._formYear.Between(2005, 2008)) this.sprdCalculate_Sheet1.RowCount = 21;
			else if (this._frmType == FormType.Frm941 && this._formYear == 2009) this.sprdCalculate_Sheet1.RowCount = 19;
			else if (this._frmType == FormType.Frm941 && this._formYear.Between(2010, 2012)) this.sprdCalculate_Sheet1.RowCount = 24;
			else if (this._frmType == FormType.Frm941 && this._formYear >= 2013) this.sprdCalculate_Sheet1.RowCount = 25;
			else if (this._frmType == FormType.Frm943 && this._formYear < 2009) this.sprdCalculate_Sheet1.RowCount = 12;
			else if (this._frmType == FormType.Frm943 && this._formYear == 2009) this.sprdCalculate_Sheet1.RowCount = 14;
			else if (this._frmType == FormType.Frm943 && this._formYear == 2010) this.sprdCalculate_Sheet1.RowCount = 21;
			else if (this._frmType == FormType.Frm943 && this._formYear.Between(2011, 2012)) this.sprdCalculate_Sheet1.RowCount = 12;
			else if (this._frmType == FormType.Frm943 && this._formYear >= 2013) this.sprdCalculate_Sheet1.RowCount = 16;
			else if (this._frmType == FormType.Frm945 && this._formYear < 2009) this.sprdCalculate_Sheet1.RowCount = 6;
			else if (this._frmType == FormType.Frm945 && this._formYear >= 2009) this.sprdCalculate_Sheet1.RowCount = 5;

			// Set Column Widths
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.RowNo].Width = col25sizer.Width;
			// Value3 shares the narrow 25-pixel-class width of the row-number column, and Value4
			// has the same width as Value1.
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Description].Width = col326sizer.Width;
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value1].Width = col125sizer.Width;
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value2].Width = col90sizer.Width;
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value3].Width = col25sizer.Width;
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value4].Width = col125sizer.Width;

			// Set Locked
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.RowNo].Locked = true;
			// Only Value4 is left unlocked, so it is the only column the user can edit in the
			// calculation grid; the other columns are display-only.
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Description].Locked = true;
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value1].Locked = true;
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value2].Locked = true;
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value3].Locked = true;
			this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value4].Locked = false;

			// Set Cell Type
			if (this._frmType == FormType.Frm941)
			{
				// For Form 941, Value1 and Value4 both hold right-aligned money amounts, and
				// Value2 and Value3 hold centered or left-aligned text.
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.RowNo].CellType = textCell; ;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Description].CellType = textCell;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value1].CellType = numCell;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value2].CellType = textCell;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value3].CellType = textCell;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value4].CellType = numCell;

				// Set Horizontal Alignment
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.RowNo].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Description].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value1].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value3].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value4].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
			}
			else // Set Form943 and Form945
			{
				// For Forms 943 and 945, only Value4 is numeric; Value1 is text and is centered
				// instead of right-aligned as it is for 941.
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.RowNo].CellType = textCell; ;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Description].CellType = textCell;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value1].CellType = textCell;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value2].CellType = textCell;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value3].CellType = textCell;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value4].CellType = numCell;

				// Set Horizontal Alignment
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.RowNo].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Description].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value1].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value3].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
				this.sprdCalculate_Sheet1.Columns[(int)CalcField.Value4].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
			}
		}
		#endregion
	}
}
