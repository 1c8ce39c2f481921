/*
 * Shows transaction search results in a read-only spreadsheet grid bound to a SearchResults data
 * table, and reports which transaction the user double-clicks. LoadControl must run first: it
 * stores the IntNetCtrls object, binds an empty table, hides and aligns columns, then calls
 * ResetGrid. ResetGrid rebinds whatever table SearchResults holds and reapplies the saved column
 * widths, the date and number formats and the row heights. Width changes the user makes are
 * written back into the same SearchRsltWs settings that ResetGrid reads. A double-click stores the
 * row's hidden mod and transaction numbers and raises findTrans, and SetVisible later uses those
 * two numbers to find, scroll to and highlight the row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using InterestNet;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win;
using TypedDataSets;
using InterestNetSingleton;

namespace InterestNet
{
public partial class SearchResultsCtrl : System.Windows.Forms.UserControl
    {

        public SearchResultsCtrl()
            : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            // Resize label and button fonts according to screen DPI
            ButtonIconsizer.SetFontSize(this);
            
            // The InterfaceRenderer is used to control appearance
            // at the overall control and sheet level.
            // We want to set it to null so we can
            //      control it totally at a lower "Style" level
            // For some reason VS 2010 wants to add in DarkGray for the InterfaceRenderer,
            // and you can't safely change the InterfaceRenderer's Normal fore/back colors
            // so the cleanest way is to set it to null.
            // Also want to remove FocusRenderer so we don't get that bold/underlined font style
            sprdSearchResults.InterfaceRenderer = null;
            // A plain focus indicator renderer replaces the designer's default, so the focused
            // cell does not get the bold or underlined font.
            sprdSearchResults.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
            sprdSearchResults.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            sprdSearchResults.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            sprdSearchResults.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();

            // Because not setting .Renderer in InterfaceRenderer, must directly set at the container level
            ((FarPoint.Win.Spread.FpScrollBar)sprdSearchResults.HorizontalScrollBar).Renderer = null;
            ((FarPoint.Win.Spread.FpScrollBar)sprdSearchResults.VerticalScrollBar).Renderer = null;
            // Set Backcolorstyle for sheet grey area
            sprdSearchResults_Sheet1.GrayAreaBackColor = Color.White;              
            // With these three switched off, binding a data table keeps the designer's headings,
            // widths and cell types instead of generating its own.
            sprdSearchResults_Sheet1.DataAutoSizeColumns = false;
            sprdSearchResults_Sheet1.DataAutoCellTypes = false;
            sprdSearchResults_Sheet1.DataAutoHeadings = false;
            sprdSearchResults.TextTipPolicy = TextTipPolicy.Floating;
            // Starts with an empty table so that SearchResults is not null before LoadControl
            // runs.
            _searchResults = new SearchTxnData.SearchResultsDataTable();

        }


        /// <summary>
        /// The SearchResults datatable in the control, not the form or sheetview
        /// </summary>
        public SearchTxnData.SearchResultsDataTable SearchResults
        {
            // Returns the table last bound or assigned; LoadControl replaces it with a new empty
            // table.
            get
            {
                return _searchResults;
            }
            // Assigning a table does not refresh the grid; call ResetGrid afterwards to bind and
            // format it.
            set
            {
                _searchResults = value;
            }
        }


        /// <summary>
        /// Get the modno of the row selected in the control
        /// </summary>
        public int ModNoSelected
        {
            // Filled in by a double-click on a data row, and matched against the hidden mod number
            // column by SetVisible.
            get
            {
                return _mod;
            }
            set 
            {
                _mod = value;
            }
        }


        /// <summary>
        /// Get the transaction no of the row selected in the control
        /// </summary>
        public int TxnSelected
        {
            // Filled in by a double-click together with ModNoSelected; SetVisible needs both
            // values to match the same row.
            get
            {
                return _txn;
            }
            set 
            {
                _txn = value;
            }
        }



        /// <summary>
        /// Uses query results stored in the control to display values in the rows
        /// </summary>
        public void ResetGrid()                                            
        {                                                       

            // A null table leaves the grid exactly as it was.
            if (_searchResults != null)
            {
                // Rebinding comes first because the widths and cell types below are set on the
                // columns of the bound table.
                sprdSearchResults.DataSource = _searchResults;
                // Widths are read from the settings that the column width handler updates, so a
                // width the user dragged is restored here; _IC must already be set by LoadControl.
                sprdSearchResults_Sheet1.Columns[0].Width = _IC.MainFrm.SH.SearchRsltWs.idno;
                sprdSearchResults_Sheet1.Columns[2].Width = _IC.MainFrm.SH.SearchRsltWs.TaxType;
                sprdSearchResults_Sheet1.Columns[3].Width = _IC.MainFrm.SH.SearchRsltWs.Period;
                sprdSearchResults_Sheet1.Columns[4].Width = _IC.MainFrm.SH.SearchRsltWs.RefNo;
                sprdSearchResults_Sheet1.Columns[6].Width = _IC.MainFrm.SH.SearchRsltWs.trancodedesc;
                sprdSearchResults_Sheet1.Columns[7].Width = _IC.MainFrm.SH.SearchRsltWs.txnAmt;
                sprdSearchResults_Sheet1.Columns[8].Width = _IC.MainFrm.SH.SearchRsltWs.txtdt;
                sprdSearchResults_Sheet1.Columns[9].Width = _IC.MainFrm.SH.SearchRsltWs.adjdt;
                sprdSearchResults_Sheet1.Columns[c_suspdt].Width = _IC.MainFrm.SH.SearchRsltWs.suspdt;
                // A width of zero hides the mod and transaction number columns, but their values
                // stay in the cells for the double-click handler and SetVisible to read.
                sprdSearchResults_Sheet1.Columns[c_modno].Width = 0;
                sprdSearchResults_Sheet1.Columns[c_txnNo].Width = 0;
                DateTimeCellType dteCellType = new DateTimeCellType();
                dteCellType.DateTimeFormat = DateTimeFormat.UserDefined;
                // A four-digit year is used when either the FNL or the UCC feature is present;
                // otherwise dates show a two-digit year.
                if ((InterestNetSingleton.IntNetAppObj.Instance.Features.Contains(Features.IncludeFNL) || InterestNetSingleton.IntNetAppObj.Instance.Features.Contains(Features.IncludeUCC)))
                {
                    dteCellType.UserDefinedFormat = "MM/dd/yyyy";
                }
                else
                {
                    dteCellType.UserDefinedFormat = "MM/dd/yy";
                }
                // One DateTimeCellType instance is shared by the date, start and adjustment/end
                // columns, so all three always use the same format.
                sprdSearchResults_Sheet1.Columns[8].CellType = dteCellType;
                sprdSearchResults_Sheet1.Columns[9].CellType = dteCellType;
                sprdSearchResults_Sheet1.Columns[SearchResultsCtrl.c_suspdt].CellType = dteCellType;
                // A negative amount is shown in red inside parentheses, with its thousands
                // separated by commas.
                NumberCellType numCellType = new NumberCellType();
                numCellType.NegativeRed = true;
                numCellType.NegativeFormat = NegativeFormat.Parentheses;
                numCellType.Separator = ",";
                numCellType.ShowSeparator = true;
                sprdSearchResults_Sheet1.Columns[7].CellType = numCellType;
                // set row height
                sprdSearchResults_Sheet1.ColumnHeader.Rows[0].Height = Row20sizer.Height;
                // The hidden Row20sizer label's height is the single source of row height for the
                // header row and every data row.
                foreach (Row r in sprdSearchResults_Sheet1.Rows)
                {
                    r.Height = Row20sizer.Height;
                    // An empty Period cell is filled with 0000/00 so that it does not display
                    // blank.
                    if (sprdSearchResults_Sheet1.Cells[r.Index, 3].Value == null)
                    {
                        sprdSearchResults_Sheet1.Cells[r.Index, 3].Value = "0000/00";
                    }
                }
            }
        }                                                                    




        /// <summary>
        /// Holds the direction chosen by the last header click; it is worked out again on each
        /// click from the column's sort indicator.
        /// </summary>
        private bool Sort_Asc = true;

        public delegate void FindTransDlgt();
        /// <summary>
        /// Subscribers are stored in arp and run on a double-click after ModNoSelected and
        /// TxnSelected have been set.
        /// </summary>
        public event FindTransDlgt findTrans
        {
            add
            {
                arp += value;
            }
            remove
            {
                arp -= value;
            }
        }

        /// <summary>
        /// Column indices in the same order as the designer's headers; the mod and transaction
        /// number indices lie past the twelve columns set up there.
        /// </summary>
        private const int c_idno = 0;
        private const int c_TaxPayerDesc = 1;
        private const int c_TaxType = 2;
        private const int c_Period = 3;
        private const int c_RefNo = 4;
        private const int c_trancode = 5;
        private const int c_trancodedesc = 6;
        private const int c_txnAmt = 7;
        private const int c_txtdt = 8;
        private const int c_adjdt = 9;
        private const int c_suspdt = 10;
        private const int c_uniqueid = 11;
        private const int c_modno = 12;
        private const int c_txnNo = 13;
        private SearchResultsCtrl.FindTransDlgt arp;
        private SearchTxnData.SearchResultsDataTable _searchResults;
        private int _mod, _txn;
        private IntNetCtrls _IC;


        /// <summary>
        /// IC object is used for access to mainfrm parameters
        /// </summary>
        /// <param name="IC"></param>
        public void LoadControl(IntNetCtrls IC)
        {
            // Every ResetGrid call and every width change reads the settings through this object,
            // so it must be stored before either runs.
            _IC = IC;
            // Any earlier results are dropped here and the grid starts empty.
            _searchResults = new SearchTxnData.SearchResultsDataTable();
            sprdSearchResults.DataSource = _searchResults;

            // hide columns that aren't needed anymore
            sprdSearchResults_Sheet1.Columns[c_TaxPayerDesc].Visible = false;
            // Column 1 is the same column as c_TaxPayerDesc, so the columns left hidden are 1, 5
            // and 11.
            sprdSearchResults_Sheet1.Columns[1].Visible = false;
            sprdSearchResults_Sheet1.Columns[5].Visible = false;
            sprdSearchResults_Sheet1.Columns[c_uniqueid].Visible = false;

            sprdSearchResults_Sheet1.Columns[0].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdSearchResults_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdSearchResults_Sheet1.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdSearchResults_Sheet1.Columns[4].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdSearchResults_Sheet1.Columns[6].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdSearchResults_Sheet1.Columns[7].HorizontalAlignment = CellHorizontalAlignment.Right;
            sprdSearchResults_Sheet1.Columns[8].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdSearchResults_Sheet1.Columns[9].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdSearchResults_Sheet1.Columns[c_suspdt].HorizontalAlignment = CellHorizontalAlignment.Center;
            // Applies the saved widths, cell types and row heights to the newly bound empty table.
            ResetGrid();
        }

        private void sprdSearchResults_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
        {
            // The widths are stored into the settings object that ResetGrid reads, so a dragged
            // width lasts across rebinds.
            for (int x = 0; x < e.ColumnList.Count; x++)
            {
                // Only the first column of each changed range is compared; columns 1, 5 and 11 and
                // the two number columns are never stored.
                FarPoint.Win.Spread.ColumnWidthChangeExtents cwc = (FarPoint.Win.Spread.ColumnWidthChangeExtents)e.ColumnList[x];
                if (cwc.FirstColumn == SearchResultsCtrl.c_idno)
                {
                    _IC.MainFrm.SH.SearchRsltWs.idno = sprdSearchResults_Sheet1.Columns[(SearchResultsCtrl.c_idno)].Width;
                }
                if (cwc.FirstColumn == SearchResultsCtrl.c_TaxType)
                {
                    _IC.MainFrm.SH.SearchRsltWs.TaxType = sprdSearchResults_Sheet1.Columns[(SearchResultsCtrl.c_TaxType)].Width;
                }
                if (cwc.FirstColumn == SearchResultsCtrl.c_Period)
                {
                    _IC.MainFrm.SH.SearchRsltWs.Period = sprdSearchResults_Sheet1.Columns[(SearchResultsCtrl.c_Period)].Width;

                }
                if (cwc.FirstColumn == SearchResultsCtrl.c_RefNo)
                {
                    _IC.MainFrm.SH.SearchRsltWs.RefNo = sprdSearchResults_Sheet1.Columns[(SearchResultsCtrl.c_RefNo)].Width;
                }
                if (cwc.FirstColumn == SearchResultsCtrl.c_trancodedesc)
                {
                    _IC.MainFrm.SH.SearchRsltWs.trancodedesc = sprdSearchResults_Sheet1.Columns[(SearchResultsCtrl.c_trancodedesc)].Width;
                }
                if (cwc.FirstColumn == SearchResultsCtrl.c_txnAmt)
                {
                    _IC.MainFrm.SH.SearchRsltWs.txnAmt = sprdSearchResults_Sheet1.Columns[(SearchResultsCtrl.c_txnAmt)].Width;
                }
                if (cwc.FirstColumn == SearchResultsCtrl.c_txtdt)
                {
                    _IC.MainFrm.SH.SearchRsltWs.txtdt = sprdSearchResults_Sheet1.Columns[(SearchResultsCtrl.c_txtdt)].Width;
                }
                if (cwc.FirstColumn == SearchResultsCtrl.c_adjdt)
                {
                    _IC.MainFrm.SH.SearchRsltWs.adjdt = sprdSearchResults_Sheet1.Columns[(SearchResultsCtrl.c_adjdt)].Width;
                }
                if (cwc.FirstColumn == SearchResultsCtrl.c_suspdt)
                {
                    _IC.MainFrm.SH.SearchRsltWs.suspdt = sprdSearchResults_Sheet1.Columns[(SearchResultsCtrl.c_suspdt)].Width;
                }
            }
        }

        private void sprdSearchResults_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // Clicks on data cells are ignored; only header clicks sort.
            if (e.ColumnHeader == true)
            {
                // The next direction follows from the column's current indicator: none gives
                // ascending, ascending gives descending and descending gives ascending, so
                // repeated clicks on Amount go ascending, descending, ascending.
                if (sprdSearchResults_Sheet1.Columns[e.Column].SortIndicator == FarPoint.Win.Spread.Model.SortIndicator.None)
                {
                    Sort_Asc = true;
                }
                else if (sprdSearchResults_Sheet1.Columns[e.Column].SortIndicator == FarPoint.Win.Spread.Model.SortIndicator.Ascending)
                {
                    Sort_Asc = false;
                }
                else
                {
                    Sort_Asc = true;
                }
                if (Sort_Asc)
                {
                    sprdSearchResults_Sheet1.Columns[e.Column].SortIndicator = FarPoint.Win.Spread.Model.SortIndicator.Ascending;
                }
                else
                {
                    sprdSearchResults_Sheet1.Columns[e.Column].SortIndicator = FarPoint.Win.Spread.Model.SortIndicator.Descending;
                }
                // Clears the indicator on every other column so that only one column shows an
                // arrow and a click on a new column always starts ascending.
                for (int x = 0; x < sprdSearchResults_Sheet1.Columns.Count; x++)
                {
                    if (x != e.Column)
                    {
                        sprdSearchResults_Sheet1.Columns[x].SortIndicator = FarPoint.Win.Spread.Model.SortIndicator.None;
                    }
                }
                sprdSearchResults_Sheet1.SortRows(e.Column, Sort_Asc, true);
            }
        }

        private void sprdSearchResults_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // A double-click on a header must not select anything, so it leaves the stored numbers
            // unchanged.
            if (e.ColumnHeader == true)
            {
                return;
            }

            // The hidden cells are unboxed straight to int, so they must hold boxed int values for
            // this cast to succeed.
            _mod = (int)sprdSearchResults_Sheet1.Cells[e.Row, c_modno].Value;
            _txn = (int)sprdSearchResults_Sheet1.Cells[e.Row, c_txnNo].Value;

            // With no subscribers only the two stored numbers change.
            if (arp != null)
            {
                arp();
            }

            return;
        }
        /// <summary>
        /// Makes the row matching the stored mod and transaction numbers the active row, scrolls it
        /// into view and gives it the only highlight in the grid.
        /// </summary>
        public void SetVisible()
        {
            // find correct active row
            bool found = false;
            foreach (Row r in sprdSearchResults_Sheet1.Rows)
            {
                // The first row whose two hidden values both match wins; the search stops there.
                if ((int)sprdSearchResults_Sheet1.Cells[r.Index, c_modno].Value == _mod && (int)sprdSearchResults_Sheet1.Cells[r.Index, c_txnNo].Value == _txn)
                {
                    sprdSearchResults_Sheet1.ActiveRowIndex = r.Index;
                    found = true;
                    break;
                }
            }

            // if no match found, abort
            if (!found)
            {
                // With no match, the scroll position and row colours stay as they were.
                return;
            }

            // scroll control to put matching row at top
            int NbrRows;
            // Counts the rows that fit, less one, by dividing the control's height by the first
            // row's height; a match means at least one row exists. With a height of 234 and rows
            // of 18 this gives 13 − 1 = 12.
            NbrRows = Convert.ToInt32(sprdSearchResults.Height / sprdSearchResults_Sheet1.Rows[0].Height) - 1;
            int currow = sprdSearchResults.GetViewportTopRow(0);
            // How far the match lies below the current top row; zero or less means it is at or
            // above the top.
            int currowmatchdiff = sprdSearchResults.ActiveSheet.ActiveRowIndex - currow;
            int displayrow;
            // At or above the top, the match becomes the top row; within NbrRows, the top moves
            // down one row (top 10, match 15, NbrRows 12 gives displayrow 4 and a new top of 11);
            // farther down, the top becomes match minus NbrRows (top 0, match 30 gives a new top
            // of 18).
            if (currowmatchdiff <= 0)
            {
                displayrow = 0;
            }
            else if (currowmatchdiff <= NbrRows)
            {
                displayrow = currowmatchdiff - 1;
            }
            else
            {
                displayrow = NbrRows;
            }
            sprdSearchResults.SetViewportTopRow(0, sprdSearchResults_Sheet1.ActiveRowIndex - displayrow);

            // Every cell is recoloured, so any earlier highlight is cleared: light blue for the
            // active row and white for the rest.
            for (int x = 0; x < sprdSearchResults_Sheet1.Rows.Count; x++)
            {
                if (x == sprdSearchResults_Sheet1.ActiveRowIndex)
                {
                    foreach (FarPoint.Win.Spread.Column c in sprdSearchResults_Sheet1.Columns)
                    {
                        sprdSearchResults_Sheet1.Cells[x, c.Index].BackColor = System.Drawing.Color.FromArgb(175, 215, 255);
                    }
                }
                else
                {
                    foreach (FarPoint.Win.Spread.Column c in sprdSearchResults_Sheet1.Columns)
                    {
                        sprdSearchResults_Sheet1.Cells[x, c.Index].BackColor = System.Drawing.Color.White;
                    }
                }
            }
        }
    }
}
