/*
 * Shows the selected modules of one review in a spreadsheet grid bound to a typed data table, with
 * hidden key columns and the visible columns sized from designer labels. LoadControl must run
 * after SelectedModules is assigned; it binds, formats, sorts and styles the rows. Entering a row
 * records its module number and status cell and raises selectMod, while CurrentMod moves the
 * selection from code through the same path. SetStatus rewrites the recorded status cell, and
 * SetView and SelectUnselect change row visibility and the Selected flags directly on the table.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
    public partial class RewiewModSelectCtrl : UserControl 
    {
        /// <summary>
        /// Positions of the bound table's columns in the grid; the designer's five columns are
        /// replaced once the table is set as the data source.
        /// </summary>
        const int _cRevNo = 0;
        const int _cModNo = 1;
        const int _cIDNo = 2;
        const int _cSortKey = 3;
        const int _cTaxType = 4;
        const int _cPeriod = 5;
        const int _cStatus = 6;
        const int _cDesc = 7;
        const int _cSel = 8;
        const int _View = 9;

       private TypedDataSets.AccAnalData.SelectedModulesDataTable _selectedMod;
       public delegate void SelectModDlgt(int ModNo);
       public event SelectModDlgt selectMod;

        public RewiewModSelectCtrl()
        {
            InitializeComponent();

            ButtonIconsizer.SetFontSize(this); 

            sprdSelected.InterfaceRenderer = null;
            sprdSelected.FocusRenderer = new DefaultFocusIndicatorRenderer();
            sprdSelected.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            sprdSelected.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            sprdSelected.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            ((FpScrollBar)sprdSelected.HorizontalScrollBar).Renderer = null;
            ((FpScrollBar)sprdSelected.VerticalScrollBar).Renderer = null;
            sprdSelected.TextTipPolicy = FarPoint.Win.Spread.TextTipPolicy.Floating;

            this.sprdSelected_Sheet1.GrayAreaBackColor = Color.White;
            // Turned off so LoadControl's widths and the hidden headers are not overwritten when
            // the data source is bound.
            this.sprdSelected_Sheet1.DataAutoSizeColumns = false;
            this.sprdSelected_Sheet1.DataAutoHeadings = false;
        }
        public TypedDataSets.AccAnalData.SelectedModulesDataTable SelectedModules
        {
            get { return _selectedMod; }
            set { _selectedMod = value; }
        }
        private int _reviewNo;
        public int ReviewNo
        {
            get { return _reviewNo; }
            set { _reviewNo = value; }
        }

        private int _currentMod;
        public int CurrentMod
        {
            get { return _currentMod; }
            set 
            {
                _currentMod = value;

                // The grid is moved only when the review/module pair exists in the table;
                // otherwise just the stored number changes.
                if ((_selectedMod != null) && (_selectedMod.FindByReviewNoModNo(_reviewNo, _currentMod) != null))
                {
                    SetRow(_currentMod);
                }
            }
        }

        /// <summary>
        /// Scans the rows for the one whose hidden module number matches, runs the enter-cell
        /// handler on it so selectMod fires and the status cell is recorded, makes it active and
        /// scrolls it to the vertical centre.
        /// </summary>
        private void SetRow(int modNo)
        {
            foreach (Row r in sprdSelected_Sheet1.Rows)
            {
                if (modNo == (int)sprdSelected_Sheet1.Cells[r.Index, _cModNo].Value)
                {
                    sprdSelected_EnterCell(null, new EnterCellEventArgs(new SpreadView(sprdSelected), r.Index, _cIDNo));
                    sprdSelected_Sheet1.SetActiveCell(r.Index, _cIDNo);
                    
                    sprdSelected.ShowRow(0, r.Index, VerticalPosition.Center);
                    break;
                }
            }
        }

        public void LoadControl()
        {
            sprdSelected.DataSource = _selectedMod;

            sprdSelected_Sheet1.Columns[_cRevNo].Visible = false;
            sprdSelected_Sheet1.Columns[_cModNo].Visible = false;
            sprdSelected_Sheet1.Columns[_cIDNo].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdSelected_Sheet1.Columns[_cSortKey].Visible = false;
            sprdSelected_Sheet1.Columns[_cTaxType].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdSelected_Sheet1.Columns[_cPeriod].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdSelected_Sheet1.Columns[_cStatus].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdSelected_Sheet1.Columns[_cDesc].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdSelected_Sheet1.Columns[_cSel].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdSelected_Sheet1.Columns[_View].Visible = false;
            

            // Widths come from the hidden sizer labels rather than fixed numbers, so they follow
            // whatever size the designer gives those labels.
            sprdSelected_Sheet1.Columns[_cIDNo].Width = col70h19sizer.Width;
            sprdSelected_Sheet1.Columns[_cTaxType].Width = col50sizer.Width;
            sprdSelected_Sheet1.Columns[_cPeriod].Width = col50sizer.Width;
            sprdSelected_Sheet1.Columns[_cStatus].Width = col40sizer.Width;
            sprdSelected_Sheet1.Columns[_cDesc].Width = col50sizer.Width;
            sprdSelected_Sheet1.Columns[_cSel].Width = col15ch20sizer.Width;            


            DateTimeCellType dt = new DateTimeCellType();
            
            dt.DateTimeFormat = DateTimeFormat.UserDefined;            
            // The period column shows year and month only, for example 2023/04.
            dt.UserDefinedFormat = "yyyy/MM";
            sprdSelected_Sheet1.Columns[_cPeriod].CellType = dt;


            sprdSelected_Sheet1.Columns[_cIDNo].Locked = true;
            sprdSelected_Sheet1.Columns[_cTaxType].Locked = true;
            sprdSelected_Sheet1.Columns[_cPeriod].Locked = true;
            sprdSelected_Sheet1.Columns[_cStatus].Locked = true;
            sprdSelected_Sheet1.Columns[_cDesc].Locked = true;

            // Rows are ordered ascending by the hidden sort key, so row order no longer follows
            // the table's order.
            sprdSelected_Sheet1.SortRows(_cSortKey, true, false);

            sprdSelected_Sheet1.ColumnHeader.Rows[0].Height = col15ch20sizer.Height;
            foreach (Row r in sprdSelected_Sheet1.Rows)
            {                
                r.Height = col70h19sizer.Height;
                r.VerticalAlignment = CellVerticalAlignment.Center;
                // Each status cell is styled from its current text once loading is done.
                SetCellFont(sprdSelected_Sheet1.Cells[r.Index, _cStatus]);
            }
        }

        /// <summary>
        /// Styles a status cell by its text: "Done" bold black, "N/A" or "Open" regular black,
        /// "Issue" bold red; any other value or null keeps its current style.
        /// </summary>
        private void SetCellFont(Cell cell)
        {
            if ((cell.Value != null) && (cell.Value.ToString() == "Done"))
            {
                cell.Font = new Font("Arial", 9, FontStyle.Bold);
                cell.ForeColor = Color.Black;
                return;
            }

            if (cell.Value != null)
            {
                if (cell.Value.ToString() == "N/A" || cell.Value.ToString() == "Open")
                {
                    cell.Font = new Font("Arial", 9, FontStyle.Regular);
                    cell.ForeColor = Color.Black;
                    return;
                }
            }

            if ((cell.Value != null) && (cell.Value.ToString() == "Issue"))
            {
                cell.Font = new Font("Arial", 9, FontStyle.Bold);
                cell.ForeColor = Color.Red;
                return;
            }
        }

        /// <summary>
        /// Status cell of the row last entered; SetStatus writes to it.
        /// </summary>
        private FarPoint.Win.Spread.Cell _currentStatusCell;

        private void sprdSelected_CellClick(object sender, CellClickEventArgs e)
        {

        }

        private void sprdSelected_EnterCell(object sender, EnterCellEventArgs e)
        {
            // Both the module number and the status cell come from the entered row, whatever
            // column was entered.
            _currentMod = (int)sprdSelected_Sheet1.Cells[e.Row, _cModNo].Value;
            _currentStatusCell = sprdSelected.ActiveSheet.Cells[e.Row, _cStatus];
            selectMod(_currentMod);
        }

        public void SetStatus(string status)
        {
            // Until a row has been entered, the status of the first row is used.
            if (_currentStatusCell == null)
            { _currentStatusCell = sprdSelected.ActiveSheet.Cells[0, _cStatus]; }
            _currentStatusCell.Value = status;
            SetCellFont(_currentStatusCell);
        }

        /// <summary>
        /// With ViewAll every row is shown; otherwise only rows whose table record has View equal
        /// to 1 stay visible.
        /// </summary>
        public void SetView(bool ViewAll)
        {
            if (ViewAll)
            {
                foreach (Row r in sprdSelected_Sheet1.Rows)
                { sprdSelected_Sheet1.Rows[r.Index].Visible = true;  }
            }
            else
            {
                foreach (Row r in sprdSelected_Sheet1.Rows)
                {                    
                    // The record is found by the row's own review and module numbers, not by the
                    // control's ReviewNo.
                    var mod = _selectedMod.FindByReviewNoModNo((int)sprdSelected_Sheet1.Cells[r.Index, _cRevNo].Value, (int)sprdSelected_Sheet1.Cells[r.Index, _cModNo].Value);
                    if (mod.View == 1)
                    { sprdSelected_Sheet1.Rows[r.Index].Visible = true; }
                    else
                    {
                        sprdSelected_Sheet1.Rows[r.Index].Visible = false;
                        // A hidden module is also unselected, so it cannot stay selected while out
                        // of sight.
                        if (mod.Selected)
                        { mod.Selected = false; }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles every row together: if the current module is selected all are cleared, otherwise
        /// all are set; an empty table changes nothing.
        /// </summary>
        public void SelectUnselect()
        {
            bool state = false;
            if (_selectedMod.Count > 0)
            {
                var current = _selectedMod.FindByReviewNoModNo(_reviewNo, _currentMod);
                if ((current != null) && current.Selected)
                {
                    state = false;
                }
                else
                {
                    state = true;
                }

                foreach (Row r in sprdSelected_Sheet1.Rows)
                {
                    // The sheet's row index is used directly as the table's row index.
                    _selectedMod[r.Index].Selected = state;
                }
            }
        }

    }
}
