/*
 * Drives the account analysis screen, a user control whose tabs hold setup, module and wrap-up
 * task grids, review parameters and utilities. The host assigns AccAnalData and IC and then calls
 * LoadControl. LoadControl sets the provider mode from feature codes, loads parameters, fills the
 * SOL window date and builds status lookup arrays. It then recreates the review and module
 * selectors, docks them into the panels of the current tab and runs interalLoad, which picks the
 * review to show. The enabled state of the Save button doubles as the unsaved-changes flag that
 * the host reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using System.Drawing.Printing;
using TypedDataSets;
using FarPoint.Win;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using System.Data.Common;
using System.ServiceModel;

namespace InterestNet
{
    public partial class AccountAnalysisCtrl : UserControl
    {
        /// <summary>
        /// Column indexes for the review grid; each constant line below indexes a different sheet,
        /// so equal values across lines do not clash.
        /// </summary>
        const int _cRevNo = 0, _cModNo = 1, _cIDNo = 2, _cSortKey = 3, _cTaxType = 4, _cPeriod = 5, _cStatusMod = 6, _cDesc = 7, _cSel = 8, _View = 9;
        /// <summary>
        /// _cTaskModNo and _cTaskNo are both 0, so either name addresses the first column of a task
        /// sheet.
        /// </summary>
        const int _cTaskModNo = 0, _cTaskNo = 0, _cOrder = 1, _cStatus = 2, _cTaskDesc = 3, _cRunBtn = 4, _cRunBtn2 = 5, _cInfoBtn = 6, _cStSrc = 7;
        const int _cParam = 0, _cSortOrder = 1, _cRelatedTask = 2, _cParamDesc = 3, _cParamVal = 4;

        // Declare delegates
        public event FindOptClicked findOpt;

        public event CloseDlgt Close;

        public event CancelExitDlgt CancelExit;

        public event SetModuleSelectDlgt setModuleSelect;

        public event MultiUserDataTestDlgt multiUserDataTest;

        public event FloatDockDlgt floatdock;

        private List<int> simpleCodeMods = new List<int>();
        private List<int> selectMod = new List<int>();
        private List<int> selectedMod = new List<int>();

        private ReviewSelectCtrl _reviewSelect;
        private RewiewModSelectCtrl _reviewModSelect;

        private AccAnalData _accAnalData;
        private InterestNetSingleton.IntNetAppObj _ind;
        private IntNetCtrls _IC;
        private int _currentReviewNo;  // this is the review number as stored in the dataset, will reset to -1 if they are all removed
        private int _currentModTaskRow;
        private bool _newReview;
        private int _serviceProvider;

        private AccAnalData.TaskListsDataTable _preTasks;
        private AccAnalData.TaskListsDataTable _postTasks;
        private AccAnalData.ModTaskListDataTable _selectedModtasks;
        private AccAnalData.ModTaskListDataTable _modTasks;
        private AccAnalData.SelectedModulesDataTable _selectedMods;
        private AccAnalData.SelectModulesDataTable _selectMods;
        private AccAnalData.SystemDefaultsDataTable _systemDefaults;
        private ToolTip tt;
        private bool _loading;
        private dsAcctAnal.ReviewDataTable _reviews;
        private AccAnalData.TaskResultsDataTable _taskResults;

        private System.ComponentModel.IContainer components;
        public Panel pnlHead;
        private Panel pnlBody;
        private Label lblTitle;
        private Button btnCancel;
        private Button btnSave;
        private TabControl tbAAS;
        private TabPage SetUpTasks;
        private TabPage ModuleTasks;
        private TabPage WrapUpTasks;
        private TabPage ReviewParams;
        private TabPage Utilities;
        private Panel pnlBot;
        private Label lblRunto;
        private IxdaRix.DMIDateBox ddbRunTo;
        private Panel pnlModSelect;
        private Panel pnlReviewSelect;
        private Panel pnlMdSlModTsk;
        private Panel pnlRvwSelModTsk;
        private Panel pnlMdSlWP;
        private Panel pnlRvwSlWP;
        private FpSpread sprdStrtTasks;
        private SheetView sprdStrtTasks_Sheet1;
        private FpSpread sprdModTasks;
        private SheetView sprdModTasks_Sheet1;
        private FpSpread sprdWPTasks;
        private SheetView sprdWPTasks_Sheet1;
        private Label lblstartdt;
        private Label lblEndDt;
        private Label lblAvailable;
        private Label lblSelected;
        private Label lblReviewDesc;
        private Label lblReviewerName;
        private Label lblQAname;
        private Label lblComment;
        private TextBox txtQAName;
        private IxdaRix.DMIDateBox ddbQAdt;
        private Label lblQAdt;
        private TextBox txtReviewerName;
        private TextBox txtRevewDesc;
        private IxdaRix.DMIDateBox ddbEnd;
        private IxdaRix.DMIDateBox ddbStart;
        private Button btmRemoveAll;
        private Button btnRemove;
        private Button btnAddAll;
        private Button btnAdd;
        private FpSpread sprdSelected;
        private SheetView sprdSelected_Sheet1;
        private FpSpread sprdSelect;
        private SheetView sprdSelect_Sheet1;
        private CheckBox chkViewAll;
        private Panel panel1;
        private RadioButton rdoCurrMod;
        private RadioButton rdoALLMods;
        private Panel pnlOpt;
        private RadioButton rdoPDF;
        private RadioButton rdoPrint;
        private RadioButton rdoView;
        private FpSpread sprdParams;
        private SheetView sprdParams_Sheet1;
        private Label lblSysDef;
        private Label lblSolWindow;
        private IxdaRix.DMIDateBox ddbSOLWindow;
        private CheckBox chkSetTaskStatus;
        public Button btnCheckAll;
        private Button btnClose;
        private RichTextBox txtComment;
        private Label col30sizer;
        private Label col40sizer;
        private Label col70h20sizer;
        private Label col222sizer;
        private Label col25sizer;
        private Label col35sizer;
        private Label col50h19499sizer;
        private Label col154sizer;
        private Label col210sizer;
        private Label col200h20sizer;
        public Label lblFloat;

        public AccountAnalysisCtrl()
        {
            InitializeComponent();
            // These helpers walk the control tree, so they must run after InitializeComponent has
            // created the buttons and boxes.
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            TabForEnter2.ControlSet(this);
            tt = new ToolTip();
            tt.SetToolTip(btnSave, "Save analysis changes");
            tt.SetToolTip(btnCancel, "Cancel analysis changes");
            tt.SetToolTip(btnClose, "Close Account Analysis");
            tt.SetToolTip(btnCheckAll, "Select/Unselect All");

            // Grids are preset before their event handlers are attached below, so the setup does
            // not fire those handlers.
            PreSetGrid(sprdModTasks, sprdModTasks_Sheet1);
            PreSetGrid(sprdSelect, sprdSelect_Sheet1);
            PreSetGrid(sprdSelected, sprdSelected_Sheet1);
            PreSetGrid(sprdStrtTasks, sprdStrtTasks_Sheet1);
            PreSetGrid(sprdWPTasks, sprdWPTasks_Sheet1);

            // This event handler is used to show the text of the entire cell in a tooltip when the mouse hovers over the cell
            sprdStrtTasks.TextTipFetch += new FarPoint.Win.Spread.TextTipFetchEventHandler(sprdStrtTasks_TextTipFetch);
            sprdWPTasks.TextTipFetch += new FarPoint.Win.Spread.TextTipFetchEventHandler(sprdWPTasks_TextTipFetch);
            sprdModTasks.TextTipFetch += new FarPoint.Win.Spread.TextTipFetchEventHandler(sprdModTasks_TextTipFetch);

            // Module lists use a fixed text-tip policy instead of the custom TextTipFetch handlers
            // used by the three task grids.
            sprdSelect.TextTipPolicy = FarPoint.Win.Spread.TextTipPolicy.Fixed;
            sprdSelected.TextTipPolicy = FarPoint.Win.Spread.TextTipPolicy.Fixed;
            // Besides clearing the other list (SelectionChanged), a selection chooses the modules Add and Remove move.
            sprdSelect.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(sprdSelect_ModsChosen);
            sprdSelected.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(sprdSelected_ModsChosen);

            // Only the end and QA dates may be left blank; the start and run-to boxes keep their
            // default rule.
            ddbEnd.DmiBlankDateAllowed = true;
            ddbQAdt.DmiBlankDateAllowed = true;
            // Cached here because LoadControl reads the feature codes from this object before
            // anything else.
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            lblFloat.Text = Convert.ToChar(228).ToString();
        }

        /// <summary>
        /// Must be set before LoadControl, which reads StatusDecode from this dataset.
        /// </summary>
        public AccAnalData AccAnalData
        {
            get
            {
                return _accAnalData;
            }
            set
            {
                _accAnalData = value;
            }
        }

        /// <summary>
        /// Must be set before LoadControl, because interalLoad dereferences it without a null
        /// check.
        /// </summary>
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }

        /// <summary>
        /// True whenever Save is enabled; ClearSaveButton and interalLoad set it back to false.
        /// </summary>
        public bool UnsavedChanges
        {
            get
            {
                return (btnSave.Enabled);
            }
        }

        /// <summary>
        /// Holds 0 until LoadControl runs, and keeps its previous value if none of the checked
        /// features is present.
        /// </summary>
        public int ServiceProvider
        {
            get
            {
                return _serviceProvider;
            }
        }

        /// <summary>
        /// Run-to date as an integer laid out YYYYMMDD.
        /// </summary>
        public int RunToDate
        {
            get
            {
                return ddbRunTo.IntDateYYYYMMDD;
            }
        }


        /// <summary>
        /// Parallel arrays: index i of StatusList is the description and index i of StatusData is
        /// the code, both taken from the same StatusDecode row.
        /// </summary>
        string[] StatusList;
        string[] StatusData;
        object preStatus = null;
        public void LoadControl()
        {
            //determine service provider mode
            if (_ind.Features.Contains(999))
            {
                // The feature checks run in order and the first match wins, so 999 overrides every
                // later code; 999 and 110 map to 0, while 106, 108 and 109 all map to 2.
                _serviceProvider = 0;
            }
            else if (_ind.Features.Contains(105))
            {
                _serviceProvider = 1;
            }
            else if (_ind.Features.Contains(106))
            {
                _serviceProvider = 2;
            }
            else if (_ind.Features.Contains(108))
            {
                _serviceProvider = 2;
            }
            else if (_ind.Features.Contains(109))
            {
                _serviceProvider = 2;
            }
            else if (_ind.Features.Contains(110))
            {
                _serviceProvider = 0;
            }
            else if (_ind.Features.Contains(102))
            {
                _serviceProvider = 3;
            }
            else if (_ind.Features.Contains(104))
            {
                _serviceProvider = 4;
            }

            // Parameters load before the SOL window is computed and before any review is selected.
            LoadParamters();
            ddbSOLWindow.IntDateYYYYMMDD = SetSOLWindow();

            // Both arrays are sized from the same row count and filled in one pass, which keeps
            // their indexes aligned.
            StatusList = new string[_accAnalData.StatusDecode.Count()];
            StatusData = new string[_accAnalData.StatusDecode.Count()];
            int i = 0;
            foreach (AccAnalData.StatusDecodeRow r in _accAnalData.StatusDecode)
            {
                StatusList[i] = r.StatusDesc;
                StatusData[i] = r.StatCD.ToString();
                i++;
            }

            // The old selector is disposed before a new one is built, so LoadControl can run again
            // without leaving stale instances and their event subscriptions behind.
            if (_reviewSelect != null)
            {
                _reviewSelect.Dispose();
            }
            _reviewSelect = new ReviewSelectCtrl();
            _reviewSelect.Dock = DockStyle.Fill;
            _reviewSelect.AddReview += new ReviewSelectCtrl.AddReviewDlgt(_reviewSelect_AddReview);
            _reviewSelect.DeleteReview += new ReviewSelectCtrl.DeleteReviewDlgt(_reviewSelect_DeleteReview);
            _reviewSelect.selectReview += new ReviewSelectCtrl.SelectReviewDlgt(_reviewSelect_selectReview);

            if (_reviewModSelect != null)
            {
                _reviewModSelect.Dispose();
            }
            _reviewModSelect = new RewiewModSelectCtrl();
            _reviewModSelect.Dock = DockStyle.Fill;
            _reviewModSelect.selectMod += new RewiewModSelectCtrl.SelectModDlgt(_reviewModSelect_selectMod);

            // Selectors are docked only into the panels of the setup, module or wrap-up tab; if
            // another tab is showing, they are created but not placed anywhere.
            if (tbAAS.SelectedTab == SetUpTasks)
            {
                pnlReviewSelect.Controls.Add(_reviewSelect);
                pnlModSelect.Controls.Add(_reviewModSelect);
            }
            else if (tbAAS.SelectedTab == ModuleTasks)
            {
                pnlRvwSelModTsk.Controls.Add(_reviewSelect);
                pnlMdSlModTsk.Controls.Add(_reviewModSelect);

            }
            else if (tbAAS.SelectedTab == WrapUpTasks)
            {
                pnlRvwSlWP.Controls.Add(_reviewSelect);
                pnlMdSlWP.Controls.Add(_reviewModSelect);

            }
            // Runs last, once the selectors and status arrays exist.
            interalLoad();
        }

        public void ClearSaveButton()
        {
            btnSave.Enabled = false;
        }

        /// <summary>
        /// Returns an integer date that LoadControl writes into ddbSOLWindow.
        /// </summary>
        private int SetSOLWindow()
        {
            DateTime dt = DateTime.Now;
            int count = 0;
            DateTime DteStart = DateTime.MinValue;
            // Every branch sets DteStart to the first day of the current calendar quarter. count
            // is 1 in a quarter's first month or in the first half of its second month, and 2
            // otherwise. Month minus 1 or minus 2 never drops below 1, because January is handled
            // by the first branch.
            if (InList(dt.Month, new int[] { 1, 4, 7, 10 }))
            {
                count = 1;
                DteStart = new DateTime(dt.Year, dt.Month, 1);
            }
            else if (InList(dt.Month, new int[] { 3, 6, 9, 12 }))
            {
                count = 2;
                DteStart = new DateTime(dt.Year, dt.Month - 2, 1);
            }
            else if (InList(dt.Month, new int[] { 2, 5, 8, 11 }) && dt.Day <= 15)
            {
                count = 1;
                DteStart = new DateTime(dt.Year, dt.Month - 1, 1);
            }
            else
            {
                count = 2;
                DteStart = new DateTime(dt.Year, dt.Month - 1, 1);
            }
            // The day before the quarter starts is the last day of the previous quarter; adding
            // three months then reaches the end of the current quarter.
            DateTime start = DteStart.AddDays(-1);
            DateTime tmpdate = start.AddMonths(3);
            // Example for April: DteStart is April 1, start is March 31, tmpdate is June 30 and
            // endDate is September 30.
            DateTime endDate = tmpdate.AddMonths(count * 3);
            // AddMonths clamps the day, so stepping from a 30-day month lands on the 30th. In
            // June, count is 2: March 31 becomes June 30, which becomes December 30, and this line
            // moves it to December 31. September likewise yields March 30, which becomes March 31.
            if (InList(endDate.Month, new int[] { 3, 12 }) && endDate.Day == 30)
            {
                endDate = endDate.AddDays(1);
            }
            return DataUtil.DateTimeToIntDate(endDate);
        }

        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        private void interalLoad()
        {
            // -1 means no review is selected.
            _currentReviewNo = -1;
            if (_IC.DMIAcctAnal != null)
            {
                // The first settings row holds the review last chosen by the user.
                if (_IC.DMIAcctAnal.UserSelectionSettings.Count > 0)
                {
                    _currentReviewNo = _IC.DMIAcctAnal.UserSelectionSettings[0].ReviewNo;
                    // If that review has since been removed from the Review table, the selection
                    // is dropped and the stored settings are updated to match.
                    if (_IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo) == null)
                    {
                        _currentReviewNo = -1;
                        UpdateUserSelectionSettings();
                    }
                    // Because the check below sets _newReview to true whenever the number is -1,
                    // the net result is true with no review and false otherwise.
                    _newReview = false;
                }
            }
            else
            {
                // With no dataset, an empty one is created; _currentReviewNo stays -1, so a new
                // review is loaded.
                _IC.DMIAcctAnal = new dsAcctAnal();
            }

            if (_currentReviewNo == -1)
            {
                _newReview = true;
            }

            LoadReview(_newReview);
            // Disabled after loading so the load itself does not count as unsaved changes; Add and
            // Remove start disabled because nothing is chosen in the module lists yet.
            btnSave.Enabled = false;
            btnAdd.Enabled = false;
            btnRemove.Enabled = false;
        }
    }
}
