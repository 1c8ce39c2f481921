/*
 * Shows OCR processing errors in a FarPoint Spread sheet as collapsible groups. Each ErrorGroups
 * row gets a header row, followed by one row per error with its short description, line range,
 * file and page. Init must run after the size properties are set, because it reads them to lay out
 * columns, styles and the visible-row count, and it loads the plus and minus images that Update
 * and ToggleGroup put in column 0. ErrSet appends errors to the shared App.Data.ErrorDataSet,
 * CreateErrorDS builds the group and description lookup tables, and Update redraws the sheet from
 * a data set and scrolls to the group matching App.step. Column 1 holds the group number only on
 * header rows and column 13 holds a hidden open/closed flag; the click handler, ToggleGroup and
 * ScanForNoErrorsInGroup use them to find and fold groups, while AdjustLineNumbers shifts or
 * removes error rows after lines change.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Reflection;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace GALDANEX
{
    /// <summary>
    /// Sheet column layout: 0 holds the expand/collapse image, 1 the group number (set only on
    /// group header rows), 2 the visible text, 3 to 5 the start line, end line and file number, 12
    /// the long description, 13 the header's open/closed flag (1 open, -1 closed) and 15 the page
    /// number. Init hides columns 6 to 14.
    /// </summary>
    class UIErrSp
    {        //Sheet containing data
	    /// <summary>
	    /// The spread control and the sheet it displays. Cell values and row visibility go through
	    /// FpS_Sheet1, while layout suspension, scrolling, named styles and sizing go through FpS.
	    /// </summary>
	    private FarPoint.Win.Spread.FpSpread FpS;
        private SheetView FpS_Sheet1;
		//Parent form
	    private System.Windows.Forms.Form ParentForm;

        /// <summary>
        /// Fore colors for group header text: SuccessGreen marks a reached group with no errors and
        /// ErrorRed a reached group with errors. ErrorRed2 is the fore color of the StyleErrorRec
        /// style that error rows use.
        /// </summary>
        private Color SuccessGreen = Color.FromArgb(0, 30, 0);
        private Color ErrorRed2 = Color.FromArgb(120, 0, 0);
        private Color ErrorRed = Color.FromArgb(100, 50, 50);
        
        private ImageCellType imgcell = new ImageCellType();
        private TextCellType txtcell = new TextCellType();

        // used to show groups of errors for a page
        private FarPoint.Win.Picture imageMinus = new FarPoint.Win.Picture();
        /// <summary>
        /// Both pictures stay empty until Init loads the minus and plus bitmaps from the resources.
        /// Update puts imageMinus.Image into header rows, and IsRowGroupHead recognises a header by
        /// the bitmap in column 0, so Init must run before Update for headers to show an icon and
        /// respond to clicks.
        /// </summary>
        private FarPoint.Win.Picture imagePlus = new FarPoint.Win.Picture();

        /// <summary>
        /// Row height applied to every sheet row. Init also divides the control height by it, so it
        /// must be non-zero before Init runs or the integer division throws.
        /// </summary>
        private int spRowHeight;
        /// <summary>
        /// Height of the single column header row, applied in both Init and Update.
        /// </summary>
        private int spRHHeight;
        

        /// <summary>
        /// Number of whole rows that fit in the control, computed at the end of Init; for example,
        /// a height of 300 and a row height of 15 give 20. Update uses it to decide whether the
        /// selected group row needs scrolling into view.
        /// </summary>
        private int visableRows;

        /// <summary>
        /// Column widths, all supplied through the properties below before Init: spCol20width for
        /// columns 0 and 1, spCol215width as the starting width of text column 2, and spCol35width
        /// for columns 3, 4, 5 and 15. spCol100width is the smallest width SizeTofit leaves column
        /// 2, and spColsub22 is the amount SizeTofit takes off the control width.
        /// </summary>
        private int spCol20width;
        private int spCol215width;
        private int spCol35width;
        private int spCol100width;
        private int spColsub22;

        /// <summary>
        /// Sheet column indexes for an error row's start line, end line and file number, shared by
        /// Update, GetErrorRange and AdjustLineNumbers. Update writes the file number to column 5
        /// directly, so ErrorLineFileNum must stay 5.
        /// </summary>
        private int ErrorLineStart = 3;
		private int ErrorLineEnd = 4;
		private int ErrorLineFileNum = 5;

        /// <summary>
        /// Only stores references; no styling, columns or images exist until Init runs.
        /// </summary>
        public UIErrSp(FpSpread SpreadWindow, SheetView fpS_Sheet1, Form parentform) {
            this.FpS = SpreadWindow; this.FpS_Sheet1 = fpS_Sheet1; this.ParentForm = parentform;
        }

        // public variables
        public int RowHeight { get { return spRowHeight; } set { spRowHeight = value; } }
        /// <summary>
        /// These setters only store values. A change takes effect the next time Init, SizeTofit or
        /// Update reads it, not on rows already laid out.
        /// </summary>
        public int RHHeidht { get { return spRHHeight; } set { spRHHeight = value; } }
        public int CoL20width { get { return spCol20width; } set { spCol20width = value; } }
        public int Col215width { get { return spCol215width; } set { spCol215width = value; } }
        public int Col35width { get { return spCol35width; } set { spCol35width = value; } }
        public int Col100width { get { return spCol100width; } set { spCol100width = value; } }
        public int Colsub22 { get { return spColsub22; } set { spColsub22 = value; } }


        /// <summary>
        /// Rebuilds the whole sheet from ErrorDS: one header row per ErrorGroups row, each followed
        /// by that group's error rows sorted by start line and tag, then blank rows up to 60. It
        /// then selects the header of group App.step. Beforehand it records, through
        /// App.UserProgress, how many errors the shared data set holds for CurrentGroup, and it
        /// returns the status text App.UserProgress gives for Tin. ErrorDS must contain the
        /// ErrorList, ErrorGroups and ErrorDescriptions tables that CreateErrorDS builds.
        /// </summary>
        public string Update(string Tin, int CurrentGroup, DataSet ErrorDS) {
            
            // The count for the current step is taken from the shared App.Data.ErrorDataSet,
            // independently of the ErrorDS argument.
            DataRow[] ErrorsInCurrentGroup = App.Data.ErrorDataSet.Tables["ErrorList"].Select("ErrorGroup=" + CurrentGroup);
            App.UserProgress.SetStepErrors(Tin, CurrentGroup, ErrorsInCurrentGroup.Length);

            DataView dv = ErrorDS.Tables["ErrorList"].DefaultView;
            // Sorting the default view leaves this sort on the table's DefaultView for any other
            // user of it. ToTable with distinct set to true and every column name copies the rows
            // in this order and drops rows that are identical in every column, so a duplicated
            // error is listed once.
            dv.Sort = "ErrorGroup, StartLine, ErrorTag ASC"; Int32 j;
            String[] args = new String[ErrorDS.Tables["ErrorList"].Columns.Count];
            for (j = 0; j < args.Length; j++) args[j] = ErrorDS.Tables["ErrorList"].Columns[j].ColumnName;
            DataTable dt = dv.ToTable(true, args);

            DataView dview = dv;
            dview.ToTable(true, "ErrorGroup");
            

            DataTable GroupDT = ErrorDS.Tables["ErrorGroups"];
            // Setting RowCount to zero drops every existing row, including each group's
            // open/closed state, so every group comes back expanded after each Update.
            FpS_Sheet1.RowCount = 0;
            FpS.SuspendLayout();

            FpS_Sheet1.ColumnHeader.Rows[0].Height = spRHHeight;
            int i = 0;
            foreach (DataRow row in GroupDT.Rows)
            {
                    // x is the group number; rows holds that group's errors from the sorted,
                    // distinct table, already in start-line order.
                    int x = App.VALInt(row[0]);
                    DataRow[] rows = dt.Select("ErrorGroup=" + x);
            
                    FpS_Sheet1.AddRows(i, 1);
                    FpS_Sheet1.Rows[i].StyleName = "StyleGroupRec";
                    FpS_Sheet1.Rows[i].Height = spRowHeight;

                    int startrow = 0;
                    // Only groups with errors get the minus icon and the open flag 1 in column 13.
                    // An empty group's header has no bitmap, so IsRowGroupHead treats it as plain
                    // text and clicks on it do nothing.
                    if (rows.Length != 0)
                    {
                        FpS_Sheet1.Cells[i, 0].CellType = new ImageCellType();
                        FpS_Sheet1.Cells[i, 0].Value = imageMinus.Image;
                        FpS_Sheet1.Cells[i, 13].Value = 1;
                        // startrow remembers this header so its flag can be read while the error
                        // rows below it are added. It is read only inside the error loop, which
                        // runs only when rows is non-empty.
                        startrow = i;
                    }

                    FpS_Sheet1.Cells[i, 1].Value = App.VALInt(row[0]);

                    // drag[0] exists here because drag is selected from the same ErrorGroups table
                    // being iterated, by the current row's own group number.
                    DataRow[] drag = GroupDT.Select("ErrorGroup=" + App.VALInt(row[0]) + "");
                    string s = "";
                    // Groups numbered above the user's current step are shown in gray with no
                    // count. Reached groups show the count, in red when above zero and in green
                    // when zero, for example "Page - 3 Errors" or "Page - 0 Errors".
                    Int32 CurrentStep = App.UserProgress.LookUpCurrentStep(Tin);
                    if (x > CurrentStep)
                    {
                        // groups not being reported yet.
                        FpS_Sheet1.Cells[i,2].ForeColor = Color.Gray;
                        s = "" + drag[0]["ErrorGroupDefine"];
                    }
                    else if (rows.Length > 0)
                    {
                        FpS_Sheet1.Cells[i, 2].ForeColor = ErrorRed;
                        s = "" + drag[0]["ErrorGroupDefine"] + " - " + rows.Length + " Errors";
                    } else if (rows.Length == 0)
                    {
                        FpS_Sheet1.Cells[i, 2].ForeColor = SuccessGreen;
                        s = "" + drag[0]["ErrorGroupDefine"] + " - " + rows.Length + " Errors";
                    }
                    FpS_Sheet1.Cells[i, 2].Value = s;

                    i++;
            
                    

                    // Each error row is added directly below the previous one, so i always points
                    // at the next free row and the group's errors stay together under its header.
                    foreach (DataRow dr in rows)
                    {
                        FpS_Sheet1.AddRows(i, 1);
                        FpS_Sheet1.Rows[i].StyleName = "StyleErrorRec";
                        FpS_Sheet1.Rows[i].Height = RowHeight;


                        // ErrorTag is a string column in both tables, hence the quotes; tag 401
                        // becomes the filter "ErrorTag='401'". The tag must have a row in
                        // ErrorDescriptions, otherwise indexing the empty result with [0] throws.
                        DataRow[] errordescription = ErrorDS.Tables["ErrorDescriptions"].Select("ErrorTag='" + dr["ErrorTag"] + "'", "");
                        string ErrDescShort = errordescription[0]["ErrorDescShort"].ToString();
                        String ErrMessage = dr["ErrorText"].ToString();

                        String ErrDesc = errordescription[0]["ErrorDescription"].ToString();
                        // The long description goes to hidden column 12, kept with the row but not
                        // shown.
                        FpS_Sheet1.Cells[i, 12].Value = ErrDesc;

                        // The " - " and message are appended only when ErrorText is not empty;
                        // otherwise the cell holds just the short description, such as "Invalid
                        // Tax Type".
                        FpS_Sheet1.Cells[i, 2].Value = ErrDescShort + ((ErrMessage != "") ? " - " + ErrMessage : "");
                        
                        FpS_Sheet1.Cells[i, ErrorLineStart].Value = dr["StartLine"];
                        
                        // Row visibility follows the header's flag in column 13. Update has just
                        // set that flag to 1, so every error row starts out visible.
                        if (App.VALInt(FpS_Sheet1.Cells[startrow, 13].Value) == 1) { FpS_Sheet1.Rows[i, i].Visible = true; }
                        else { FpS_Sheet1.Rows[i, i].Visible = false; }
                        
                        // An end line of 0 is shown as the start line, so start 42 with end 0
                        // displays as 42 and 42. ErrSet turns an end line of -1 into 0 before
                        // storing it.
                        if (App.VALInt(dr["EndLine"]) == 0)
                        {
                            FpS_Sheet1.Cells[i, ErrorLineEnd].Value = dr["StartLine"];
                        } else
                        {
                            FpS_Sheet1.Cells[i, ErrorLineEnd].Value = dr["EndLine"];
                        }
                        // The file number lands in the column ErrorLineFileNum names, and
                        // GetErrorRange later reads it back as one less. The page number goes to
                        // column 15, the last visible column.
                        FpS_Sheet1.Cells[i, 5].Value = dr["FileNumber"];
                        FpS_Sheet1.Cells[i, 15].Value = dr["PageNo"];
                        i++;
                    }

            }

            // Pads the sheet to at least 60 rows with blank group-style rows. These rows have
            // nothing in column 1, so ToggleGroup treats them as part of the last group and hides
            // or shows them with it.
            if (i < 60) {
                for (int j2 = i; j2 < 60; j2++) {
                    FpS_Sheet1.AddRows(j2, 1);
                    FpS_Sheet1.Rows[j2].StyleName = "StyleGroupRec";
                    FpS_Sheet1.Rows[j2].Height = RowHeight;
                }
            }

            // Locks every cell so the grid cannot be edited. The count check avoids building a
            // range with a negative end when the sheet is empty.
            if (FpS_Sheet1.RowCount > 0 && FpS_Sheet1.ColumnCount > 0) {
                FpS_Sheet1.Cells[0, 0, FpS_Sheet1.RowCount - 1, FpS_Sheet1.ColumnCount - 1].Locked = true;
            }

            string ReportText = App.UserProgress.GetStatusString(Tin);

            // Finds the first row whose column 1 equals App.step. Error and padding rows have
            // nothing there and read as 0, so when App.step is above 0 this finds the header of
            // group App.step.
            foreach (FarPoint.Win.Spread.Row rrow in FpS_Sheet1.Rows)
            {
                {
                    if (System.Convert.ToInt32((FpS_Sheet1.Cells[rrow.Index, 1].Value == null) ? 0 : FpS_Sheet1.Cells[rrow.Index, 1].Value) == App.step)
                    {
                        // User wants row selected
                        Int32 DesiredRow = rrow.Index;
                        FpS_Sheet1.SetActiveCell(DesiredRow, 1);

                        // verify row visibility.
                        if (DesiredRow > visableRows - 2)
                        {
                            // get max viewable row
                            int viewport = DesiredRow - (visableRows - 2);
                            // When the row lies below the last two visible rows, the top row moves
                            // so it becomes the second-to-last visible row. For example, with 20
                            // visible rows and the header at row 30, the viewport starts at row
                            // 12.
                            FpS.SetViewportTopRow(0, viewport);
                        }
                        break;
                    }
                }
            }
            // ResumeLayout pairs with the SuspendLayout before the row loop, and Refresh repaints
            // the control with the rebuilt rows.
            FpS.ResumeLayout();
            FpS.Refresh();

            return App.UserProgress.GetStatusString(Tin);
        }

        /// <summary>
        /// Width of text column 2, the only visible column SizeTofit changes.
        /// </summary>
        public float ErrorMessageWidth { get { return FpS_Sheet1.Columns[2].Width; } set { FpS_Sheet1.Columns[2].Width = value; } }
        /// <summary>
        /// Sums the widths of visible columns 0 to 5 and 15. Hidden columns 6 to 14 are left out,
        /// so only these seven decide how much room column 2 gets.
        /// </summary>
        public float TotalColumnWidths() { return FpS_Sheet1.Columns[0].Width + FpS_Sheet1.Columns[1].Width + FpS_Sheet1.Columns[2].Width + FpS_Sheet1.Columns[3].Width + FpS_Sheet1.Columns[4].Width + FpS_Sheet1.Columns[5].Width + FpS_Sheet1.Columns[15].Width; }

        /// <summary>
        /// Stretches or shrinks column 2 so the visible columns fill the control width less
        /// spColsub22. For example, a control 500 wide with spColsub22 of 22, a visible total of
        /// 400 and column 2 at 215 gives a target of 478, a difference of 78 and a new column 2
        /// width of 293.
        /// </summary>
        public void SizeTofit() {
            float newwidth = FpS.Width - spColsub22;
            float total = TotalColumnWidths();
            float emw = ErrorMessageWidth;
            float diff = newwidth - total;

            float final = emw + diff;
            // Column 2 never drops below spCol100width, so on a narrow control the visible columns
            // can total more than the target width.
            ErrorMessageWidth = (final < spCol100width) ? spCol100width : final;
        }

        /// <summary>
        /// Sets up the control and sheet: scroll bars, locking, 16 columns, header captions, column
        /// widths and visibility, the named styles that Update applies, and the group icons. The
        /// size properties must be set beforehand, since this method reads them for the widths, the
        /// header height, every row height and visableRows. ClearRows calls it again after
        /// replacing all rows.
        /// </summary>
        public void Init() {
            FpS.ButtonDrawMode = FarPoint.Win.Spread.ButtonDrawModes.CurrentCell;

            // There is no horizontal scroll bar; instead, SizeTofit sizes column 2 so the visible
            // columns match the control width.
            FpS.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            FpS.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;

            // Adjust background color for not-editable
            FpS.EditMode = false;
            FpS.Skin.DefaultStyle.BackColor = Color.LightGray;
            
            FpS.TextTipDelay = 2500;

            // Locks the cells present at this point; Update repeats the lock over the rows it
            // rebuilds.
            FpS_Sheet1.Cells[0, 0, FpS_Sheet1.RowCount - 1, FpS_Sheet1.ColumnCount - 1].Locked = true;

            FpS_Sheet1.GrayAreaBackColor = Color.LightGray;

            // Sixteen columns, indexes 0 to 15, are needed because Update writes to columns up to
            // 15.
            FpS_Sheet1.Columns.Count = 16;

            Color lightpurple = Color.FromArgb(186, 186, 190);
            // The focused cell gets a one-pixel maroon indicator, and selections use the light
            // purple back color.
            FpS.FocusRenderer = new FarPoint.Win.Spread.SolidFocusIndicatorRenderer(Color.Maroon, 1);
            FpS_Sheet1.SelectionStyle = FarPoint.Win.Spread.SelectionStyles.Both;
            FpS_Sheet1.SelectionBackColor = lightpurple;

            FarPoint.Win.Spread.StyleInfo gs = new FarPoint.Win.Spread.StyleInfo();
            gs.BackColor = Color.LightGray;
            gs.ForeColor = Color.Black;

            FontFamily fam = new FontFamily("Arial");
            // The minus and plus bitmaps are read from the assembly's
            // GALDANEX.Properties.Resources. The two pictures keep their own references to the
            // bitmaps after the manager's resource sets are released.
            ResourceManager resources = new ResourceManager("GALDANEX.Properties.Resources", Assembly.GetExecutingAssembly());

            imageMinus.Image = (Bitmap)resources.GetObject("minus");
            imagePlus.Image = (Bitmap)resources.GetObject("plus");
            resources.ReleaseAllResources();
            
            FpS_Sheet1.ColumnHeaderVisible = true;
            FpS_Sheet1.ColumnHeader.RowCount = 1;
            // Header cell 0 spans columns 0 to 2, so the "OCR Errors" caption sits over the icon,
            // group number and text columns. The other captions label the line, end, file and page
            // columns.
            FpS_Sheet1.AddColumnHeaderSpanCell(0, 0, 1, 3);
            FpS_Sheet1.ColumnHeader.Cells[0, 0].Font = new Font(fam, 7, FontStyle.Regular, GraphicsUnit.Point);
            FpS_Sheet1.ColumnHeader.Cells[0, 0].Text = "OCR Errors";
            FpS_Sheet1.ColumnHeader.Cells[0, 3].Font = new Font(fam, 7, FontStyle.Regular, GraphicsUnit.Point);
            FpS_Sheet1.ColumnHeader.Cells[0, 3].Text = "Line";
            FpS_Sheet1.ColumnHeader.Cells[0, 4].Font = new Font(fam, 7, FontStyle.Regular, GraphicsUnit.Point);
            FpS_Sheet1.ColumnHeader.Cells[0, 4].Text = "Ends";
            FpS_Sheet1.ColumnHeader.Cells[0, 5].Font = new Font(fam, 7, FontStyle.Regular, GraphicsUnit.Point);
            FpS_Sheet1.ColumnHeader.Cells[0, 5].Text = "File";
            FpS_Sheet1.ColumnHeader.Cells[0, 15].Font = new Font(fam, 7, FontStyle.Regular, GraphicsUnit.Point);
            FpS_Sheet1.ColumnHeader.Cells[0, 15].Text = "Page";

            FpS_Sheet1.ColumnHeader.Cells[0, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            FpS_Sheet1.ColumnHeaderVisible = true;
            // Blank auto text leaves every header cell without a set caption empty, instead of
            // showing automatic column labels.
            FpS_Sheet1.ColumnHeaderAutoText = FarPoint.Win.Spread.HeaderAutoText.Blank;

            // hidden columns at end
            FpS_Sheet1.Columns[0].Width = spCol20width;
            // Columns 0 and 1 share spCol20width, and the four number columns share spCol35width.
            FpS_Sheet1.Columns[1].Width = spCol20width;
            FpS_Sheet1.Columns[2].Width = spCol215width;
            FpS_Sheet1.Columns[3].Width = spCol35width;
            FpS_Sheet1.Columns[4].Width = spCol35width;
            FpS_Sheet1.Columns[5].Width = spCol35width;
            FpS_Sheet1.Columns[15].Width = spCol35width;
            FpS_Sheet1.Columns[0].HorizontalAlignment = CellHorizontalAlignment.Center;
            FpS_Sheet1.Columns[0].VerticalAlignment = CellVerticalAlignment.Center;
            FpS_Sheet1.Columns[1].HorizontalAlignment = CellHorizontalAlignment.Left;
            FpS_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Left;
            // Columns 6 to 14 are hidden; Update keeps the long description in 12 and the
            // open/closed flag in 13, out of view.
            FpS_Sheet1.Columns[6].Visible = false;
            FpS_Sheet1.Columns[7].Visible = false;
            FpS_Sheet1.Columns[8].Visible = false;
            FpS_Sheet1.Columns[9].Visible = false;
            FpS_Sheet1.Columns[10].Visible = false;
            FpS_Sheet1.Columns[11].Visible = false;
            FpS_Sheet1.Columns[12].Visible = false;
            FpS_Sheet1.Columns[13].Visible = false;

            FpS_Sheet1.Columns[14].Visible = false;

            // Lock certain columns to user adjustments
            FpS_Sheet1.Columns[0].Resizable = false;
            // Users cannot drag these columns, so their widths change only through Init and
            // SizeTofit.
            FpS_Sheet1.Columns[1].Resizable = false;
            FpS_Sheet1.Columns[2].Resizable = false;
            FpS_Sheet1.Columns[3].Resizable = false;
            FpS_Sheet1.Columns[4].Resizable = false;
            FpS_Sheet1.Columns[5].Resizable = false;
            FpS_Sheet1.Columns[15].Resizable = false;

            FpS_Sheet1.RowHeaderVisible = false;

            FontFamily family = new FontFamily("Arial");
            Font fRegular = new Font(family, 7, FontStyle.Regular, GraphicsUnit.Point);
            Font fBold = new Font(family, 7, FontStyle.Bold, GraphicsUnit.Point);
            Font fItalic = new Font(family, 7, FontStyle.Italic, GraphicsUnit.Point);

            //  Set default row height
            FpS_Sheet1.Rows.Default.Height = 15;
            //  Create named style to be used as default style
            NamedStyle mainStyle = new NamedStyle("MainStyle");
            // MainStyle becomes the sheet default: 7-point Arial, black on white and centered
            // vertically. Rows without their own named style use it, including the rows ClearRows
            // adds.
            mainStyle.VerticalAlignment = CellVerticalAlignment.Center;
            mainStyle.Font = fRegular;
            mainStyle.BackColor = Color.FromArgb(255, 255, 255);
            mainStyle.ForeColor = Color.Black;

            //  Add style to SpreadSheet
            FpS.NamedStyles.Add(mainStyle);
            // Set sheet default style
            FpS_Sheet1.DefaultStyle = mainStyle;

            family = new FontFamily("Arial");
            fRegular = new Font(family, 8, FontStyle.Regular, GraphicsUnit.Point);

            // StyleGroupRec uses 8-point Arial. Update assigns it by this exact name to group
            // headers and padding rows, so the name string must match.
            NamedStyle StyleGroupRec = new NamedStyle("StyleGroupRec");
            StyleGroupRec.VerticalAlignment = CellVerticalAlignment.Center;
            StyleGroupRec.Font = fRegular;
            StyleGroupRec.BackColor = Color.FromArgb(255, 255, 255);
            StyleGroupRec.ForeColor = Color.Black;
            //  Add style to SpreadSheet
            FpS.NamedStyles.Add(StyleGroupRec);


            family = new FontFamily("Arial");
            fRegular = new Font(family, 7, FontStyle.Regular, GraphicsUnit.Point);

            // StyleErrorRec, 7-point Arial in ErrorRed2, is the named style Update gives each
            // error row.
            NamedStyle StyleErrorRec = new NamedStyle("StyleErrorRec");
            StyleErrorRec.Font = fRegular;
            StyleErrorRec.BackColor = Color.FromArgb(255, 255, 255);
            StyleErrorRec.ForeColor = ErrorRed2;
            FpS.NamedStyles.Add(StyleErrorRec);

            // SizeTofit must come after the column widths above, because it adjusts column 2 from
            // their total.
            SizeTofit();
            FpS_Sheet1.ColumnHeader.Rows[0].Height = RHHeidht;
            // Every existing row gets RowHeight, overriding the default height of 15 set above.
            foreach (FarPoint.Win.Spread.Row rrow in FpS_Sheet1.Rows) { rrow.Height = RowHeight; }

            // Integer division drops a partly visible last row from the count.
            visableRows = FpS.Height / RowHeight; // drive scroll to errorLine
        }

        /// <summary>
        /// Click handler for the spread. Only a click in the icon column on a header row that
        /// carries a bitmap expands or collapses that group.
        /// </summary>
        public void SpreadCellClicked(object sender, CellClickEventArgs e)
        {
            if (e.Column == 0)
            {
               if (IsRowGroupHead(e.Row)) {
                    ToggleGroup(e.Row);
                }
            }
        }
        /// <summary>
        /// A header is recognised by column 0 holding a bitmap, whose ToString gives its type name
        /// "System.Drawing.Bitmap". Headers of groups without errors, and headers cleared by
        /// ScanForNoErrorsInGroup, hold no bitmap and return false.
        /// </summary>
        public bool IsRowGroupHead(int row)
        {
            if (FpS_Sheet1.Cells[row, 0].Value != null)
            {
                if (FpS_Sheet1.Cells[row, 0].Value.ToString() == "System.Drawing.Bitmap") { return true; }
            }
            return false;
        }
        /// <summary>
        /// Returns the group number stored in column 1 of a header row, or 0 for any other row,
        /// including headers of empty groups.
        /// </summary>
        public int GetErrorGrpFromRow(int row) {
            if (IsRowGroupHead(row)) { return Convert.ToInt32(FpS_Sheet1.Cells[row, 1].Value); }
            return 0;
        }
        /// <summary>
        /// Folds or unfolds the rows between a header and the next header. The flag in column 13
        /// decides the direction: 1 hides the rows and shows the plus icon, -1 shows them and
        /// restores the minus icon, and the flag is flipped each time. Any other value, including a
        /// missing one, leaves everything unchanged.
        /// </summary>
        public void ToggleGroup(int row)
        {


            Int32 OpenClosedFlag = 0;
            // A value that cannot be read leaves the flag at 0, which the branches below ignore.
            try { OpenClosedFlag = App.VALInt(FpS_Sheet1.Cells[row, 13].Value); } catch { }
            int endrow = 0;
            // endrow stops at the next row whose column 1 holds a number, and only header rows
            // have one. After the last header, endrow runs to the row count, so the last group's
            // range also takes in the blank padding rows.
            endrow = row + 1; for (endrow = row + 1; endrow < FpS_Sheet1.Rows.Count; endrow++) { if ((FpS_Sheet1.Cells[endrow, 1].Value != null) && (App.IsNumeric(FpS_Sheet1.Cells[endrow, 1].Value.ToString()))) { break; } }
            if (OpenClosedFlag == 1)
            {
                // Rows row+1 through endrow-1 are changed only when at least one exists; a header
                // directly followed by another header gives an empty range.
                if (endrow > ((1) + row)) { FpS_Sheet1.Rows[(row + 1), endrow - 1].Visible = false; }
                FpS_Sheet1.Cells[row, 0].Value = imagePlus.Image;
                FpS_Sheet1.Cells[row, 13].Value = -1;
            } else if (OpenClosedFlag == -1)
            {
                if (endrow > ((1) + row)) { FpS_Sheet1.Rows[(row + 1), endrow - 1].Visible = true; }
                FpS_Sheet1.Cells[row, 0].Value = imageMinus.Image;
                FpS_Sheet1.Cells[row, 13].Value = 1;
            }




        }

        /// <summary>
        /// Reads an error row's start line, end line and file number into the ref arguments. Each
        /// read that fails, such as on a header or padding row with no value, yields -1 for that
        /// argument alone. The file number returned is one less than the value stored in the cell.
        /// </summary>
        internal void GetErrorRange(ref int n1, ref int n2, ref int FileNumber, int row) {
            try { n1 = (int)FpS_Sheet1.Cells[row, ErrorLineStart].Value; } catch { n1 = -1; }
            try { n2 = (int)FpS_Sheet1.Cells[row, ErrorLineEnd].Value; } catch { n2 = -1; }
            try { FileNumber = (int)FpS_Sheet1.Cells[row, ErrorLineFileNum].Value - 1; } catch { FileNumber = -1; }
        }

        /// <summary>
        /// Adds one error row to the shared App.Data.ErrorDataSet ErrorList table; the sheet
        /// changes only on the next Update. The group is the tag's hundreds, so tag 1602 goes to
        /// group 16, matching the numbering of ErrTag and ErrGrp.
        /// </summary>
        public void ErrSet(int ErrorTag, string ErrorText, int StartLine, int EndLine, int FileNumber, int PageNo)
        {
            int group = ErrorTag / 100;
            // An end line of -1 is stored as 0, which Update shows as the start line.
            if (EndLine == -1) { EndLine = 0; }
            DataTable ErrorTable = App.Data.ErrorDataSet.Tables["ErrorList"];
            int ErrorID = ErrorTag + StartLine + EndLine + FileNumber;

            DataRow errorrow = ErrorTable.NewRow();
            errorrow["ErrorID"] = ErrorID;
            errorrow["ErrorGroup"] = group;
            errorrow["ErrorTag"] = ErrorTag;
            errorrow["ErrorText"] = ErrorText;
            errorrow["StartLine"] = StartLine;
            errorrow["EndLine"] = EndLine;
            errorrow["FileNumber"] = FileNumber;
            errorrow["PageNo"] = PageNo;
            // The Description column is not set here. Update takes the description text from the
            // ErrorDescriptions table instead.
            ErrorTable.Rows.Add(errorrow);
        }

        /// <summary>
        /// Builds a new data set with three tables. ErrorGroups holds the nineteen groups,
        /// ErrorDescriptions holds a short and a long text per error tag, and ErrorList starts
        /// empty with the columns ErrSet fills. Update needs all three: header text comes from
        /// ErrorGroups and each error's text from ErrorDescriptions.
        /// </summary>
        public DataSet CreateErrorDS() {
            // These local copies only shorten the rows below; they hold the current values of the
            // ErrGrp and ErrTag fields.
            Int32 Grp1Page = ErrGrp.Grp1Page;
            Int32 Grp2AccountNumber = ErrGrp.Grp2AccountNumber;
            Int32 Grp3ClientAddress = ErrGrp.Grp3ClientAddress;
            Int32 Grp4TransactionDetail = ErrGrp.Grp4TransactionDetail;
            Int32 Grp5ModError = ErrGrp.Grp5ModError;
            Int32 Grp6MFDataError = ErrGrp.Grp6MFDataError;
            Int32 Grp7Step00205 = ErrGrp.Grp7Step00205;
            Int32 Grp8Step00405 = ErrGrp.Grp8Step00405;
            Int32 Grp9Step00420 = ErrGrp.Grp9Step00420;
            Int32 Grp10Step00510 = ErrGrp.Grp10Step00510;
            Int32 Grp11Step00830 = ErrGrp.Grp11Step00830;
            Int32 Grp12Step00850 = ErrGrp.Grp12Step00850;
            Int32 Grp13Step00910 = ErrGrp.Grp13Step00910;
            Int32 Grp14Step01305 = ErrGrp.Grp14Step01305;
            Int32 Grp15Step01310 = ErrGrp.Grp15Step01310;
            Int32 Grp16Step01410 = ErrGrp.Grp16Step01410;
            Int32 Grp17Step01420 = ErrGrp.Grp17Step01420;
            Int32 Grp18Step01650 = ErrGrp.Grp18Step01650;
            Int32 Grp19Step01650ASED = ErrGrp.Grp19Step01650ASED;

            Int32 ErrTag_NoPage1 = ErrTag.ErrTag_NoPage1;
            Int32 ErrTag_PageGap = ErrTag.ErrTag_PageGap;
            Int32 ErrTag_PageNumberHasNonNumericChars = ErrTag.ErrTag_PageNumberHasNonNumericChars;
            Int32 ErrTag_IncorrectAccountCode = ErrTag.ErrTag_IncorrectAccountCode;
            Int32 ErrTag_TooManyLinesPageNoToAccNo = ErrTag.ErrTag_TooManyLinesPageNoToAccNo;
            Int32 ErrTag_CantFindTYP = ErrTag.ErrTag_CantFindTYP;
            Int32 ErrTag_UnKnownProblemClientAddress = ErrTag.ErrTag_UnKnownProblemClientAddress;
            Int32 ErrTag_UserDeclaresAddressIncorrect = ErrTag.ErrTag_UserDeclaresAddressIncorrect;
            Int32 ErrTag_DLNMissingTrancode150 = ErrTag.ErrTag_DLNMissingTrancode150;
            Int32 ErrTag_CharsInAmount = ErrTag.ErrTag_CharsInAmount;
            Int32 ErrTag_AccNumberInCorrect = ErrTag.ErrTag_AccNumberInCorrect;
            Int32 ErrTag_ProbWithDLNNumber = ErrTag.ErrTag_ProbWithDLNNumber;
            Int32 ErrTag_4LinesContOnNextPageAndPageNo = ErrTag.ErrTag_4LinesContOnNextPageAndPageNo;
            Int32 ErrTag_3LinesPageNoAndAccountNo = ErrTag.ErrTag_3LinesPageNoAndAccountNo;
            Int32 ErrTag_2LinesAccNoAndCycle = ErrTag.ErrTag_2LinesAccNoAndCycle;
            Int32 ErrTag_PipeCodeMissing = ErrTag.ErrTag_PipeCodeMissing;
            Int32 ErrTag_NoStartPos1Or21TranCode150 = ErrTag.ErrTag_NoStartPos1Or21TranCode150;
            Int32 ErrTag_MissingTrancode = ErrTag.ErrTag_MissingTrancode;
            Int32 ErrTag_ModError = ErrTag.ErrTag_ModError;
            Int32 ErrTag_1stModHdrLineNotFound = ErrTag.ErrTag_1stModHdrLineNotFound;
            Int32 ErrTag_CharFoundInMFCode = ErrTag.ErrTag_CharFoundInMFCode;
            Int32 ErrTag_CycleNotKnown = ErrTag.ErrTag_CycleNotKnown;
            Int32 ErrTag_InvalidDate = ErrTag.ErrTag_InvalidDate;
            Int32 ErrTag_AccountNumber = ErrTag.ErrTag_AccountNumber;
            Int32 ErrTag_StartDateIsBad = ErrTag.ErrTag_StartDateIsBad;
            Int32 ErrTag_DateErrInModInfo = ErrTag.ErrTag_DateErrInModInfo;
            Int32 ErrTag_InvalidTaxType = ErrTag.ErrTag_InvalidTaxType;
            Int32 ErrTag_InvalidFreezeCode = ErrTag.ErrTag_InvalidFreezeCode;
            Int32 ErrTag_ModNumNotFoundInModData = ErrTag.ErrTag_ModNumNotFoundInModData;
            Int32 ErrTag_InvalidTransactionCycle = ErrTag.ErrTag_InvalidTransactionCycle;
            Int32 ErrTag_InvalidTranactionDate = ErrTag.ErrTag_InvalidTranactionDate;
            Int32 ErrTag_TransactionCountHigh = ErrTag.ErrTag_TransactionCountHigh;
            Int32 ErrTag_TransactionFormatError = ErrTag.ErrTag_TransactionFormatError;
            Int32 ErrTag_XREFInformationError = ErrTag.ErrTag_XREFInformationError;
            Int32 ErrTag_ModNotFoundIntbltemp1 = ErrTag.ErrTag_ModNotFoundIntbltemp1;
            Int32 ErrTag_Error10SignError = ErrTag.ErrTag_Error10SignError;
            Int32 ErrTag_Error20UnknownTransactionCode = ErrTag.ErrTag_Error20UnknownTransactionCode;
            Int32 ErrTag_ModBalanceTransactionConfict = ErrTag.ErrTag_ModBalanceTransactionConfict;
            Int32 ErrTag_TranscriptAndValueDateErrors = ErrTag.ErrTag_TranscriptAndValueDateErrors;
            Int32 ErrTag_ASEDComparisonError = ErrTag.ErrTag_ASEDComparisonError;
            
            DataSet ErrorDS = new DataSet("ErrorDS");

            DataTable ErrorGroupTable = ErrorDS.Tables.Add("ErrorGroups");
            ErrorGroupTable.Columns.AddRange(new DataColumn[] { new DataColumn("ErrorGroup", typeof(Int32)), new DataColumn("ErrorGroupDefine", typeof(String)), new DataColumn("Description", typeof(String)) });

            DataTable ErrorDescTable = ErrorDS.Tables.Add("ErrorDescriptions");
            // ErrorTag is a string column in both ErrorDescriptions and ErrorList, so the integer
            // tags are stored as text, and Update's filter quotes the tag to match.
            ErrorDescTable.Columns.AddRange(new DataColumn[] { new DataColumn("ErrorGroup", typeof(Int32)), new DataColumn("ErrorTag", typeof(String)), new DataColumn("ErrorDescShort", typeof(String)), new DataColumn("ErrorDescription", typeof(String)) });

            DataTable ErrorListTable = ErrorDS.Tables.Add("ErrorList");
            // ErrorList has the columns ErrSet writes, plus Description. Its ErrorGroup values
            // must match an ErrorGroups row for Update to list them under a header.
            ErrorListTable.Columns.AddRange(new DataColumn[] { new DataColumn("ErrorID", typeof(Int32)), new DataColumn("ErrorGroup", typeof(Int32)), new DataColumn("ErrorTag", typeof(String)), new DataColumn("ErrorText", typeof(String)), new DataColumn("StartLine", typeof(Int32)), new DataColumn("EndLine", typeof(Int32)), new DataColumn("FileNumber", typeof(Int32)), new DataColumn("Description", typeof(String)), new DataColumn("PageNo", typeof(Int32)), });

            // Error Grouping
            ErrorGroupTable.Rows.Add(new object[] { 1, "Page", "" });
            // Group numbers here are literals equal to the ErrGrp values. ErrSet takes each
            // error's group as its tag divided by 100, so a tag outside the hundreds of these
            // nineteen groups would not be listed by Update.
            ErrorGroupTable.Rows.Add(new object[] { 2, "Account Number", "" });
            ErrorGroupTable.Rows.Add(new object[] { 3, "Client Address", "" });
            ErrorGroupTable.Rows.Add(new object[] { 4, "Transaction Detail", "" });
            ErrorGroupTable.Rows.Add(new object[] { 5, "Mod Errors", "" });
            ErrorGroupTable.Rows.Add(new object[] { 6, "MF Data Errors", "" });
            ErrorGroupTable.Rows.Add(new object[] { 7, "Date Errors", "" });
            ErrorGroupTable.Rows.Add(new object[] { 8, "Module Date Errors", "" });
            ErrorGroupTable.Rows.Add(new object[] { 9, "Tax Type Validation", "" });
            ErrorGroupTable.Rows.Add(new object[] { 10, "Freeze Code Validation", "" });
            ErrorGroupTable.Rows.Add(new object[] { 11, "Transaction Cycle Validation", "" });
            ErrorGroupTable.Rows.Add(new object[] { 12, "Transaction Date Validation", "" });
            ErrorGroupTable.Rows.Add(new object[] { 13, "Transaction Count High", "" });
            ErrorGroupTable.Rows.Add(new object[] { 14, "Transaction Formatting Errors", "" });
            ErrorGroupTable.Rows.Add(new object[] { 15, "Cross Reference Information Erros", "" });
            ErrorGroupTable.Rows.Add(new object[] { 16, "Sign and Transaction Code Errors", "" });
            ErrorGroupTable.Rows.Add(new object[] { 17, "Mod Balance - Transaction Confict", "" });
            ErrorGroupTable.Rows.Add(new object[] { 18, "Transcript Value and Date Errors", "" });
            ErrorGroupTable.Rows.Add(new object[] { 19, "Module And Transaction ASED Comparison", "" });

            // Error Description List
            ErrorDescTable.Rows.Add(new object[]{ Grp1Page,ErrTag_NoPage1,  "\"PAGE NO-0001\" Not found", "Page 1 was not recognized in OCR file.  Processing was looking for string 'PAGE NO-0001' but could not find it." });
            ErrorDescTable.Rows.Add(new object[]{ Grp1Page,ErrTag_PageGap,  "Page Gap", "A page or a sequence of pages was unrecognized or found to be missing in OCR file." });
            ErrorDescTable.Rows.Add(new object[]{ Grp1Page, ErrTag_PageNumberHasNonNumericChars, "Page Number contains non-numeric characters", "This must be fixed before proceeding"  });


            ErrorDescTable.Rows.Add(new object[] { Grp2AccountNumber, ErrTag_IncorrectAccountCode, "Incorrect Account Code", "Account number does not match the account number of the file being processed" });
            ErrorDescTable.Rows.Add(new object[] { Grp2AccountNumber, ErrTag_TooManyLinesPageNoToAccNo, "Too Many Lines PageNo To AccNo", "There are more than 2 lines between the page number and account number.  This needs to be researched as it may result in loading incorrect information." });

            ErrorDescTable.Rows.Add(new object[] { Grp3ClientAddress, ErrTag_CantFindTYP, "Can't find text:'TYP'", "There are more than 2 lines between the account number and the type.  This needs to be researched as it may result in loading incorrect information." });
            ErrorDescTable.Rows.Add(new object[] { Grp3ClientAddress, ErrTag_UnKnownProblemClientAddress, "Unidentified client address problem", "There is some sort of problem in the name and address portion of the first page.  Correct the 1st page of the text file to the address portion so that it matches the transcript exactly.  If problems persist, please contact QUAMERA for assistance." });
            ErrorDescTable.Rows.Add(new object[] { Grp3ClientAddress, ErrTag_UserDeclaresAddressIncorrect, "Name/address marked incorrect", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_DLNMissingTrancode150, "DLN not found for trancode 150", "This report details problems with the processing of the DLN for 150 trancodes.  The DLN is on the line following the trancode which requires special processing.  Check the transcript to ensure the following is correct.  If not, amend the source text file before proceeding." });
            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_CharsInAmount, "Amount field has characters in it.", "This transaction has characters in the amount field.  The source text file should be amended before proceeding." });
            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_AccNumberInCorrect, "Problem with the account number.", "This transaction has a problem with the Tax ID number.  It has a length less than 10 which is invalid.  The ID number is acquired from the page header, so amend the ID number in the source text file for the appropriate page numbers.  This should be corrected before proceeding." });
            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_ProbWithDLNNumber, "Problem with the dln number.", "This transaction has a problems with the DLN.  The DLN should be 17 characters in length and be comprised of numbers and dashes.  The source text file should be corrected before proceeding." });
            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_4LinesContOnNextPageAndPageNo, "More than 4 lines between 'CONTINUED ON NEXT PAGE' and PAGE NO- or 'CONTINUED ON NEXT PAGE' is on the last page without anything following it.", "This report attempts to detail areas where there is a possible problem in recording a page change.  There should be no more than 4 lines between ***CONTINUED ON NEXT PAGE*** on a page and PAGE NO- on the next page.  The information on this report shows those areas where this did occur.  It also could indicate that ***CONTINUED ON NEXT PAGE*** was encountered on the last page which may mean that the transcript is missing pages.  This should be verified and corrected if necessary in the source text file before proceeding." });
            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_3LinesPageNoAndAccountNo, "More than 3 lines between 'PAGE NO-' and 'ACCOUNT NO-'.", "This report attempts to pinpoint those areas where there are more than 3 lines between PAGE NO- and ACCOUNT NO- at the top of a page.  This should be verified/corrected in the source text file before proceeding." });
            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_2LinesAccNoAndCycle, "More than 2 lines between 'ACCOUNT NO-' and 'CYCLE'", "This report attempts to pinpoint those areas where there are more than 2 lines between the ACCOUNT NO and CYCLE at the top of a page.  This should be verified/corrected in the source text file before proceeding." });
            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_PipeCodeMissing, "Missing pipecode", "The following transaction has a label that is not valid or has never been added to the decode file.  Compare the source text file to the transcript image and correct errors or provide new label to QUAMERA.  (The following are some examples of what are referred to as labels:  MICRO SER NO-, F8190B-, XREF-, INTEREST TO DATE-, etc.)" });
            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_NoStartPos1Or21TranCode150, "Transaction label did not start in position 1", "All labels should start in the 1st column of the text file.  The transaction violates this statement.  Compare the source text file to the transcript image and correct the errors.  (The following are some examples of what are referred to as labels: MICRO SER NO-, F8190B-, XREF-, INTEREST TO DATE-, etc.)" });
            ErrorDescTable.Rows.Add(new object[] { Grp4TransactionDetail, ErrTag_MissingTrancode, "Missing trancode", "The following transactions has an invalid trancode.  Correct the source text file before proceeding." });

            ErrorDescTable.Rows.Add(new object[] { Grp5ModError, ErrTag_ModError, "Mod Error", "This module may have problems.  Each module header has a specified number of lines and specific pieces of information.  The logic indicates that this module may have missed 1 or more pieces of information in the processing.  Research and correct the source text file before proceeding." });
            ErrorDescTable.Rows.Add(new object[] { Grp5ModError, ErrTag_1stModHdrLineNotFound, "1st line of previous module header not found", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp6MFDataError, ErrTag_CharFoundInMFCode, "Character found in mf_code field", "" });
            ErrorDescTable.Rows.Add(new object[] { Grp6MFDataError, ErrTag_CycleNotKnown, "Cycle not found in the cycles table", "" });
            ErrorDescTable.Rows.Add(new object[] { Grp6MFDataError, ErrTag_InvalidDate, "Invalid date", "" });
            ErrorDescTable.Rows.Add(new object[] { Grp6MFDataError, ErrTag_AccountNumber, "Invalid Account Number", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp7Step00205, ErrTag_StartDateIsBad, "Start date is bad", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp8Step00405, ErrTag_DateErrInModInfo, "Date error in module info", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp9Step00420, ErrTag_InvalidTaxType, "Invalid Tax Type", "If line number seems wrong, check preceding text for \"TAX PERIOD XX\" where \"XX\" is the invalid tax code" });

            ErrorDescTable.Rows.Add(new object[] { Grp10Step00510, ErrTag_InvalidFreezeCode, "Invalid Freeze Code", "If line number seems wrong, check preceding text for \"FZ>\".  Freeze Code is to the right of this." });

            ErrorDescTable.Rows.Add(new object[] { Grp11Step00830, ErrTag_ModNumNotFoundInModData, "Module number not found in the modata table", "This problem must be corrected before processing can continue.  Fix previous errors and this will most likely be resolved." });
            ErrorDescTable.Rows.Add(new object[] { Grp11Step00830, ErrTag_InvalidTransactionCycle, "Invalid Transaction Cycle", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp12Step00850, ErrTag_InvalidTranactionDate, "Invalid Transaction Date", "The transaction's date should be between 1/1/1954 and today" });

            ErrorDescTable.Rows.Add(new object[] { Grp13Step00910, ErrTag_TransactionCountHigh, "Count of transactions on page is high", "This error indicates a general data error around this page" });

            ErrorDescTable.Rows.Add(new object[] { Grp14Step01305, ErrTag_TransactionFormatError, "Transaction record has format errors", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp15Step01310, ErrTag_XREFInformationError, "Cross Reference Information has Errors", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp16Step01410, ErrTag_ModNotFoundIntbltemp1, "Module Number not found in tbltemp1", "This problem must be corrected before processing can continue" });
            ErrorDescTable.Rows.Add(new object[] { Grp16Step01410, ErrTag_Error10SignError, "Indicates an error for + / - signs.", "" });
            ErrorDescTable.Rows.Add(new object[] { Grp16Step01410, ErrTag_Error20UnknownTransactionCode, "Indicates an unknown transaction code", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp17Step01420, ErrTag_ModBalanceTransactionConfict, "Module balance does not agree with Transaction Detail", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp18Step01650, ErrTag_TranscriptAndValueDateErrors, "Error was found with transcript value or date", "" });

            ErrorDescTable.Rows.Add(new object[] { Grp19Step01650ASED, ErrTag_ASEDComparisonError, "Module And Transaction ASED Comparison Error", "" });

            // The returned set is separate from App.Data.ErrorDataSet; Update reads errors from
            // whichever set it is passed.
            return ErrorDS;
        }

        /// <summary>
        /// Group numbers 1 to 19, matching the ErrorGroups rows, which Update lists in that order.
        /// </summary>
        public static class ErrGrp
        {
            public static Int32 Grp1Page = 1;
            public static Int32 Grp2AccountNumber = 2;
            public static Int32 Grp3ClientAddress = 3;
            public static Int32 Grp4TransactionDetail = 4;
            public static Int32 Grp5ModError = 5;
            public static Int32 Grp6MFDataError = 6;
            public static Int32 Grp7Step00205 = 7;
            public static Int32 Grp8Step00405 = 8;
            public static Int32 Grp9Step00420 = 9;
            public static Int32 Grp10Step00510 = 10;
            public static Int32 Grp11Step00830 = 11;
            public static Int32 Grp12Step00850 = 12;
            public static Int32 Grp13Step00910 = 13;
            public static Int32 Grp14Step01305 = 14;
            public static Int32 Grp15Step01310 = 15;
            public static Int32 Grp16Step01410 = 16;
            public static Int32 Grp17Step01420 = 17;
            public static Int32 Grp18Step01650 = 18;
            public static Int32 Grp19Step01650ASED = 19;
        }

        /// <summary>
        /// Each tag is its group number times 100 plus a running number within the group, so 405 is
        /// the fifth tag of group 4; ErrSet relies on this to derive the group.
        /// </summary>
        public static class ErrTag
        {
           
            public static Int32 ErrTag_NoPage1 = 101;
            public static Int32 ErrTag_PageGap = 102;
            public static Int32 ErrTag_PageNumberHasNonNumericChars = 103;
            
            public static Int32 ErrTag_IncorrectAccountCode = 201;
            public static Int32 ErrTag_TooManyLinesPageNoToAccNo = 202;
            
            public static Int32 ErrTag_CantFindTYP = 301;
            public static Int32 ErrTag_UnKnownProblemClientAddress = 302;
            public static Int32 ErrTag_UserDeclaresAddressIncorrect = 303;
            
            public static Int32 ErrTag_DLNMissingTrancode150 = 401;
            public static Int32 ErrTag_CharsInAmount = 402;
            public static Int32 ErrTag_AccNumberInCorrect = 403;
            public static Int32 ErrTag_ProbWithDLNNumber = 404;
            public static Int32 ErrTag_4LinesContOnNextPageAndPageNo = 405;
            public static Int32 ErrTag_3LinesPageNoAndAccountNo = 406;
            public static Int32 ErrTag_2LinesAccNoAndCycle = 407;
            public static Int32 ErrTag_PipeCodeMissing = 408;
            public static Int32 ErrTag_NoStartPos1Or21TranCode150 = 409;
            public static Int32 ErrTag_MissingTrancode = 410;
            
            public static Int32 ErrTag_ModError = 501;
            public static Int32 ErrTag_1stModHdrLineNotFound = 502;

            public static Int32 ErrTag_CharFoundInMFCode = 601;
            public static Int32 ErrTag_CycleNotKnown = 602;
            public static Int32 ErrTag_InvalidDate = 603;
            public static Int32 ErrTag_AccountNumber = 604;
            public static Int32 ErrTag_StartDateIsBad = 701;
            public static Int32 ErrTag_DateErrInModInfo = 801;
            public static Int32 ErrTag_InvalidTaxType = 901;
            public static Int32 ErrTag_InvalidFreezeCode = 1001;
            public static Int32 ErrTag_ModNumNotFoundInModData = 1101;
            public static Int32 ErrTag_InvalidTransactionCycle = 1102;
            public static Int32 ErrTag_InvalidTranactionDate = 1201;
            public static Int32 ErrTag_TransactionCountHigh = 1301;
            public static Int32 ErrTag_TransactionFormatError = 1401;
            public static Int32 ErrTag_XREFInformationError = 1501;
            public static Int32 ErrTag_ModNotFoundIntbltemp1 = 1601;
            public static Int32 ErrTag_Error10SignError = 1602;
            public static Int32 ErrTag_Error20UnknownTransactionCode = 1603;
            public static Int32 ErrTag_ModBalanceTransactionConfict = 1701;
            public static Int32 ErrTag_TranscriptAndValueDateErrors = 1801;
            public static Int32 ErrTag_ASEDComparisonError = 1901;
        }

        /// <summary>
        /// Shifts start and end lines at or after StartLine by OffSet. When OffSet is negative, it
        /// first removes the error rows whose start line lies from StartLine up to, but not
        /// including, StartLine - OffSet. Only the sheet cells change; the error tables are left as
        /// they are.
        /// </summary>
        public void AdjustLineNumbers(int StartLine, int OffSet) {
            Int32 EndLine = StartLine - OffSet;
            if (OffSet < 0) {

                int i;
                var rowstoremove = new ArrayList();
                for (i = 0; i < FpS_Sheet1.Rows.Count; i++) {
                    if (FpS_Sheet1.Cells[i, ErrorLineStart].Value != null && FpS_Sheet1.Cells[i, ErrorLineEnd].Value != null) {
                        Int32 ErrStart = Convert.ToInt32(FpS_Sheet1.Cells[i, ErrorLineStart].Value);
                        Int32 ErrEnd = Convert.ToInt32(FpS_Sheet1.Cells[i, ErrorLineEnd].Value);
                        // Matching rows are first marked by overwriting their text with "Delete",
                        // so removal happens in a second pass without disturbing this loop's
                        // indexes.
                        if (ErrStart >= StartLine && ErrStart < EndLine) { FpS_Sheet1.Cells[i, 2].Value = "Delete"; }   // Mark row for deletion
                    }
                }
                FpS.SuspendLayout();

                for (i = 0; i < FpS_Sheet1.Rows.Count; i++) {
                    if (FpS_Sheet1.Cells[i, 2].Value != null && FpS_Sheet1.Cells[i, 2].Value.ToString() == "Delete") {
                        FpS_Sheet1.Rows.Get(i).Remove();
                        // Stepping back one after a removal re-examines the row that moved into
                        // this index, so consecutive marked rows are all removed.
                        i--;
                    }
                }


                FpS.ResumeLayout();
                // After removals, headers whose groups lost all their error rows are redrawn as
                // having no errors.
                ScanForNoErrorsInGroup();
            }

            // adjust line numbers


            for (int i = 0; i < FpS_Sheet1.Rows.Count; i++) {
                // Convert.ToInt32 gives 0 for header and padding rows with no value, so with
                // StartLine above 0 those rows are never shifted.
                Int32 ErrStart = Convert.ToInt32(FpS_Sheet1.Cells[i, ErrorLineStart].Value);
                Int32 ErrEnd = Convert.ToInt32(FpS_Sheet1.Cells[i, ErrorLineEnd].Value);

                if (ErrStart >= StartLine) {
                    // The new start is written only when it stays above 0; with StartLine 100 and
                    // OffSet -5, a start of 110 becomes 105.
                    Int32 ss= ErrStart=  ErrStart + OffSet;
                    if (ss > 0) { FpS_Sheet1.Cells[i, ErrorLineStart].Value = ss; }
                }

                // The end test uses StartLine for a positive OffSet, and otherwise EndLine, which
                // is StartLine - OffSet: for example, StartLine 100 and OffSet 3 move end lines
                // from 100 upward by 3.
                if (ErrEnd >= ((OffSet > 0) ? StartLine : EndLine)) {
                    // As with the start line, an end line that would fall to 0 or below keeps its
                    // old value.
                    Int32 ssx = ErrEnd = ErrEnd + OffSet;
                    if (ssx > 0) { FpS_Sheet1.Cells[i, ErrorLineEnd].Value = ssx; }
                }

            }
        }

        /// <summary>
        /// Marks header rows of groups that no longer have error rows. A header counts as empty
        /// when the next row is the header of the next group number. The icon is cleared, the text
        /// turns green and the count before the word containing "Error" becomes 0. The last group
        /// is followed by padding or nothing, so it is never treated as empty here.
        /// </summary>
        private void ScanForNoErrorsInGroup() {
            int ErrGroup = 0;
            int nextRow = 0;

            // The loop stops one row short of the end because each row is compared with the row
            // after it.
            for (int currentRow = 0; currentRow < FpS_Sheet1.Rows.Count - 1; currentRow++) {
                ErrGroup = Convert.ToInt32(FpS_Sheet1.Cells[currentRow, 1].Value);
                if (ErrGroup > 0) {

                    nextRow = Convert.ToInt32(FpS_Sheet1.Cells[currentRow + 1, 1].Value);
                    // Two headers with numbers one apart and nothing between them mean an empty
                    // group. A header followed by a padding row reads 0 and is skipped.
                    if (nextRow > 0 && nextRow - ErrGroup == 1) {
                        // No records in group
                        // change grouping image to blank
                        object gg = FpS_Sheet1.Cells[currentRow, 0].Value;

                        // Only headers still holding one of the two icon bitmaps are changed.
                        // Clearing the icon also stops IsRowGroupHead from treating the row as a
                        // header.
                        if (FpS_Sheet1.Cells[currentRow, 0].Value == imageMinus.Image || FpS_Sheet1.Cells[currentRow, 0].Value == imagePlus.Image) {
                            FpS_Sheet1.Cells[currentRow, 0].Value = "";

                            FpS_Sheet1.Cells[currentRow, 2].ForeColor = SuccessGreen;

                            // The text is split on spaces, and the word before any word containing
                            // "Error" is set to "0" when it reads as a number above 0, so "Page -
                            // 3 Errors" becomes "Page - 0 Errors".
                            string ss = FpS_Sheet1.Cells[currentRow, 2].Value.ToString();
                            var strarray = ss.Split(' ');
                            for (int i2 = 0; i2 < strarray.Length; i2++) {
                                if (strarray[i2].Contains("Error")) {
                                    if (i2 > 0 && App.VALInt(strarray[i2 - 1]) > 0) {
                                        strarray[i2 - 1] = "0";
                                    }
                                }
                            }
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            foreach (string item in strarray) {
                                sb.Append(item + " ");
                            }
                            // The words are rejoined with single spaces and the trailing space is
                            // trimmed.
                            FpS_Sheet1.Cells[currentRow, 2].Value = sb.ToString().Trim();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This clears the screen.  It can be used to clear rows and set the size for Error Pages
        /// </summary>
        internal void ClearRows()
        {
            // Replaces every row with 500 blank ones and runs Init again to restyle and resize
            // them. DoEvents then lets the form process pending messages so the cleared sheet is
            // painted.
            FpS_Sheet1.Rows.Remove(0, FpS_Sheet1.Rows.Count);
            FpS_Sheet1.Rows.Add(0, 500);
            Init();

            Application.DoEvents();
        }

        /// <summary>
        /// Focus renderer that fills the focused cell's whole rectangle with one solid color and
        /// ignores which edges are flagged; the color is white unless the constructor sets another.
        /// </summary>
        public class CustomFocusIndicator : FarPoint.Win.Spread.IFocusIndicatorRenderer
        {
            private Color CellColor = Color.White ;

            public CustomFocusIndicator(Color cellcolor)
            {
                CellColor = cellcolor;
            }
            public void Paint(Graphics g, int x, int y, int width, int height, bool left, bool top, bool right, bool bottom)
            {
                SolidBrush sb = new SolidBrush(CellColor);
               g.FillRectangle(sb, x, y, width, height);
            }
        }
    }
}
