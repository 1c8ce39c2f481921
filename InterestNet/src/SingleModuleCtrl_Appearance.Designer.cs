namespace InterestNet
{
    partial class SingleModuleCtrl
    {

        private void InitializeComponent()
        {
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType1 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType2 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.DateTimeCellType dateTimeCellType1 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleModuleCtrl));
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType3 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.DateTimeCellType dateTimeCellType2 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            FarPoint.Win.Spread.CellType.DateTimeCellType dateTimeCellType3 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType4 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.GeneralCellType generalCellType1 = new FarPoint.Win.Spread.CellType.GeneralCellType();
            FarPoint.Win.Spread.CellType.GeneralCellType generalCellType2 = new FarPoint.Win.Spread.CellType.GeneralCellType();
            FarPoint.Win.Spread.CellType.DateTimeCellType dateTimeCellType4 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType5 = new FarPoint.Win.Spread.CellType.NumberCellType();
            this.pnlSingLeMod = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.GridTrans = new FarPoint.Win.Spread.FpSpread();
            this.GridTrans_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.row17sizer = new System.Windows.Forms.Label();
            this.RowHeader20sizer = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnTransDeleteLine = new System.Windows.Forms.Button();
            this.btnTransAddLine = new System.Windows.Forms.Button();
            this.cmbTransFilter = new System.Windows.Forms.ComboBox();
            this.btnTransCancel = new System.Windows.Forms.Button();
            this.btnTransSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblOvrInt = new System.Windows.Forms.Label();
            this.lblDefInt = new System.Windows.Forms.Label();
            this.txtComputedOvrInt = new System.Windows.Forms.TextBox();
            this.txtTranscriptOvrInt = new System.Windows.Forms.TextBox();
            this.txtOvrIntAdjustment = new System.Windows.Forms.TextBox();
            this.ddbRunTo = new IxdaRix.DMIDateBox();
            this.cmbRunMethod = new System.Windows.Forms.ComboBox();
            this.txtComputedDefInt = new System.Windows.Forms.TextBox();
            this.btnProcess = new System.Windows.Forms.Button();
            this.txtTranscriptDefInt = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDefIntAdjustment = new System.Windows.Forms.TextBox();
            this.txtPrincipal = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlSingLeMod.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridTrans_Sheet1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSingLeMod
            // 
            this.pnlSingLeMod.Controls.Add(this.panel3);
            this.pnlSingLeMod.Controls.Add(this.panel2);
            this.pnlSingLeMod.Controls.Add(this.panel1);
            this.pnlSingLeMod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSingLeMod.Location = new System.Drawing.Point(0, 0);
            this.pnlSingLeMod.Name = "pnlSingLeMod";
            this.pnlSingLeMod.Size = new System.Drawing.Size(856, 417);
            this.pnlSingLeMod.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.GridTrans);
            this.panel3.Controls.Add(this.row17sizer);
            this.panel3.Controls.Add(this.RowHeader20sizer);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 33);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(856, 306);
            this.panel3.TabIndex = 24;
            // 
            // GridTrans
            // 
            this.GridTrans.AccessibleDescription = "GridTrans, Sheet1, Row 0, Column 0, ";
            this.GridTrans.AllowDragFill = true;
            this.GridTrans.BackColor = System.Drawing.Color.Silver;
            this.GridTrans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridTrans.EditModeReplace = true;
            this.GridTrans.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.GridTrans.Location = new System.Drawing.Point(0, 0);
            this.GridTrans.Name = "GridTrans";
            this.GridTrans.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.GridTrans.ScrollBarTrackPolicy = FarPoint.Win.Spread.ScrollBarTrackPolicy.Vertical;
            this.GridTrans.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.GridTrans_Sheet1});
            this.GridTrans.Size = new System.Drawing.Size(856, 306);
            this.GridTrans.TabIndex = 22;
            this.GridTrans.ClipboardPasting += new FarPoint.Win.Spread.ClipboardPastingEventHandler(this.GridTrans_ClipboardPasting);
            this.GridTrans.ClipboardPasted += new FarPoint.Win.Spread.ClipboardPastedEventHandler(this.GridTrans_ClipboardPasted);
            this.GridTrans.ColumnWidthChanged += new FarPoint.Win.Spread.ColumnWidthChangedEventHandler(this.GridTrans_ColumnWidthChanged);
            this.GridTrans.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.GridTrans_SelectionChanged);
            this.GridTrans.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.GridTrans_Change);
            this.GridTrans.DragFillBlock += new FarPoint.Win.Spread.DragFillBlockEventHandler(this.GridTrans_DragFillBlock);
            this.GridTrans.DragFillBlockCompleted += new FarPoint.Win.Spread.DragFillBlockCompletedEventHandler(this.GridTrans_DragFillBlockCompleted);
            this.GridTrans.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.GridTrans_LeaveCell);
            this.GridTrans.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.GridTrans_EnterCell);
            this.GridTrans.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridTrans_CellClick);
            this.GridTrans.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.GridTrans_ButtonClicked);
            this.GridTrans.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.GridTrans_ComboCloseUp);
            this.GridTrans.ComboDropDown += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.GridTrans_ComboDropDown);
            this.GridTrans.ComboSelChange += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.GridTrans_ComboSelChange);
            this.GridTrans.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridTrans_KeyDown);
            this.GridTrans.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GridTrans_KeyUp);
            this.GridTrans.Leave += new System.EventHandler(this.GridTrans_Leave);
            // 
            // GridTrans_Sheet1
            // 
            this.GridTrans_Sheet1.Reset();
            this.GridTrans_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.GridTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.GridTrans_Sheet1.ColumnCount = c_tranType;
            this.GridTrans_Sheet1.RowCount = 1;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Ref";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Code";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 4).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Description";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 5).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Date";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 6).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Amount";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "Susp Start";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "Adj/End";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 9).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 9).Value = "Balance";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, 9).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_add).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_add).Value = "Add";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_add).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_exc).Value = "Excl Code";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_exd).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_exd).Value = "Excl";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_exd).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_sol).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_sol).Value = "SOL";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_sol).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_adjsort).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_adjsort).Value = "TxnNo";
            this.GridTrans_Sheet1.ColumnHeader.Cells.Get(0, c_adjsort).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(0).Width = 0F;
            this.GridTrans_Sheet1.Columns.Get(1).Width = 0F;
            numberCellType1.DecimalPlaces = 0;
            numberCellType1.MaximumValue = 9999D;
            numberCellType1.MinimumValue = 0D;
            this.GridTrans_Sheet1.Columns.Get(2).CellType = numberCellType1;
            this.GridTrans_Sheet1.Columns.Get(2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            this.GridTrans_Sheet1.Columns.Get(2).Label = "Ref";
            this.GridTrans_Sheet1.Columns.Get(2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(2).Width = 51F;
            numberCellType2.DecimalPlaces = 0;
            numberCellType2.MaximumValue = 9999D;
            numberCellType2.MinimumValue = 0D;
            this.GridTrans_Sheet1.Columns.Get(3).CellType = numberCellType2;
            this.GridTrans_Sheet1.Columns.Get(3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(3).Label = "Code";
            this.GridTrans_Sheet1.Columns.Get(3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(3).Width = 49F;
            this.GridTrans_Sheet1.Columns.Get(4).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.GridTrans_Sheet1.Columns.Get(4).Label = "Description";
            this.GridTrans_Sheet1.Columns.Get(4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(4).Width = 186F;
            dateTimeCellType1.Calendar = ((System.Globalization.Calendar)(resources.GetObject("dateTimeCellType1.Calendar")));
            dateTimeCellType1.CalendarSurroundingDaysColor = System.Drawing.SystemColors.GrayText;
            dateTimeCellType1.DateDefault = new System.DateTime(2010, c_exc, 4, c_add, 7, c_exc, 0);
            dateTimeCellType1.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            dateTimeCellType1.MaximumDate = new System.DateTime(2300, c_exd, 31, 0, 0, 0, 0);
            dateTimeCellType1.MaximumTime = System.TimeSpan.Parse("23:59:59.9999999");
            dateTimeCellType1.MinimumDate = new System.DateTime(1966, 1, 1, 0, 0, 0, 0);
            dateTimeCellType1.TimeDefault = new System.DateTime(2010, c_exc, 4, c_add, 7, c_exc, 0);
            dateTimeCellType1.UserDefinedFormat = "MM/dd/yy";
            this.GridTrans_Sheet1.Columns.Get(5).CellType = dateTimeCellType1;
            this.GridTrans_Sheet1.Columns.Get(5).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(5).Label = "Date";
            this.GridTrans_Sheet1.Columns.Get(5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(5).Width = 67F;
            numberCellType3.DecimalPlaces = 2;
            numberCellType3.DecimalSeparator = ".";
            numberCellType3.MaximumValue = 999999999999.99D;
            numberCellType3.MinimumValue = -999999999999.99D;
            numberCellType3.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.Symbol;
            numberCellType3.NegativeRed = true;
            numberCellType3.Separator = ",";
            numberCellType3.ShowSeparator = true;
            this.GridTrans_Sheet1.Columns.Get(6).CellType = numberCellType3;
            this.GridTrans_Sheet1.Columns.Get(6).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            this.GridTrans_Sheet1.Columns.Get(6).Label = "Amount";
            this.GridTrans_Sheet1.Columns.Get(6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(6).Width = 109F;
            dateTimeCellType2.Calendar = ((System.Globalization.Calendar)(resources.GetObject("dateTimeCellType2.Calendar")));
            dateTimeCellType2.CalendarSurroundingDaysColor = System.Drawing.SystemColors.GrayText;
            dateTimeCellType2.DateDefault = new System.DateTime(2009, 9, c_exc, c_add, 7, c_exc, 0);
            dateTimeCellType2.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            dateTimeCellType2.MaximumDate = new System.DateTime(2300, c_exd, 31, 0, 0, 0, 0);
            dateTimeCellType2.MaximumTime = System.TimeSpan.Parse("23:59:59.9999999");
            dateTimeCellType2.MinimumDate = new System.DateTime(1950, 1, 1, 0, 0, 0, 0);
            dateTimeCellType2.TimeDefault = new System.DateTime(2009, 9, c_exc, c_add, 7, c_exc, 0);
            dateTimeCellType2.TwoDigitYearMax = 2049;
            dateTimeCellType2.UserDefinedFormat = "MM/dd/yy";
            this.GridTrans_Sheet1.Columns.Get(7).CellType = dateTimeCellType2;
            this.GridTrans_Sheet1.Columns.Get(7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(7).Label = "Susp Start";
            this.GridTrans_Sheet1.Columns.Get(7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(7).Width = 67F;
            dateTimeCellType3.Calendar = ((System.Globalization.Calendar)(resources.GetObject("dateTimeCellType3.Calendar")));
            dateTimeCellType3.CalendarSurroundingDaysColor = System.Drawing.SystemColors.GrayText;
            dateTimeCellType3.DateDefault = new System.DateTime(2009, 9, c_exc, c_add, 7, c_exc, 0);
            dateTimeCellType3.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            dateTimeCellType3.MaximumDate = new System.DateTime(2300, c_exd, 31, 0, 0, 0, 0);
            dateTimeCellType3.MaximumTime = System.TimeSpan.Parse("23:59:59.9999999");
            dateTimeCellType3.MinimumDate = new System.DateTime(1950, 1, 1, 0, 0, 0, 0);
            dateTimeCellType3.TimeDefault = new System.DateTime(2009, 9, c_exc, c_add, 7, c_exc, 0);
            dateTimeCellType3.TwoDigitYearMax = 2049;
            dateTimeCellType3.UserDefinedFormat = "MM/dd/yy";
            this.GridTrans_Sheet1.Columns.Get(8).CellType = dateTimeCellType3;
            this.GridTrans_Sheet1.Columns.Get(8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(8).Label = "Adj/End";
            this.GridTrans_Sheet1.Columns.Get(8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(8).Width = 67F;
            numberCellType4.DecimalPlaces = 2;
            numberCellType4.DecimalSeparator = ".";
            numberCellType4.MaximumValue = 999999999999.99D;
            numberCellType4.MinimumValue = -999999999999.99D;
            numberCellType4.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.Symbol;
            numberCellType4.NegativeRed = true;
            numberCellType4.Separator = ",";
            numberCellType4.ShowSeparator = true;
            this.GridTrans_Sheet1.Columns.Get(9).CellType = numberCellType4;
            this.GridTrans_Sheet1.Columns.Get(9).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            this.GridTrans_Sheet1.Columns.Get(9).Label = "Balance";
            this.GridTrans_Sheet1.Columns.Get(9).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(9).Width = 109F;
            this.GridTrans_Sheet1.Columns.Get(c_add).CellType = generalCellType1;
            this.GridTrans_Sheet1.Columns.Get(c_add).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(c_add).Label = "Add";
            this.GridTrans_Sheet1.Columns.Get(c_add).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(c_add).Width = 42F;
            this.GridTrans_Sheet1.Columns.Get(c_exc).Label = "Excl Code";
            this.GridTrans_Sheet1.Columns.Get(c_exc).Visible = false;
            this.GridTrans_Sheet1.Columns.Get(c_exd).CellType = generalCellType2;
            this.GridTrans_Sheet1.Columns.Get(c_exd).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.GridTrans_Sheet1.Columns.Get(c_exd).Label = "Excl";
            this.GridTrans_Sheet1.Columns.Get(c_exd).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(c_exd).Width = 43F;
            dateTimeCellType4.Calendar = ((System.Globalization.Calendar)(resources.GetObject("dateTimeCellType4.Calendar")));
            dateTimeCellType4.CalendarSurroundingDaysColor = System.Drawing.SystemColors.GrayText;
            dateTimeCellType4.DateDefault = new System.DateTime(2009, 9, c_exc, c_add, 7, c_exc, 0);
            dateTimeCellType4.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            dateTimeCellType4.MaximumDate = new System.DateTime(2300, c_exd, 31, 0, 0, 0, 0);
            dateTimeCellType4.MaximumTime = System.TimeSpan.Parse("23:59:59.9999999");
            dateTimeCellType4.MinimumDate = new System.DateTime(1950, 1, 1, 0, 0, 0, 0);
            dateTimeCellType4.TimeDefault = new System.DateTime(2009, 9, c_exc, c_add, 7, c_exc, 0);
            dateTimeCellType4.TwoDigitYearMax = 2049;
            dateTimeCellType4.UserDefinedFormat = "MM/dd/yy";
            this.GridTrans_Sheet1.Columns.Get(c_sol).CellType = dateTimeCellType4;
            this.GridTrans_Sheet1.Columns.Get(c_sol).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(c_sol).Label = "SOL";
            this.GridTrans_Sheet1.Columns.Get(c_sol).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(c_sol).Width = 67F;
            numberCellType5.DecimalPlaces = 0;
            numberCellType5.MaximumValue = 9999D;
            numberCellType5.MinimumValue = 0D;
            this.GridTrans_Sheet1.Columns.Get(c_adjsort).CellType = numberCellType5;
            this.GridTrans_Sheet1.Columns.Get(c_adjsort).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            this.GridTrans_Sheet1.Columns.Get(c_adjsort).Label = "TxnNo";
            this.GridTrans_Sheet1.Columns.Get(c_adjsort).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridTrans_Sheet1.Columns.Get(c_adjsort).Visible = false;
            this.GridTrans_Sheet1.Columns.Get(c_adjsort).Width = 94F;
            this.GridTrans_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;
            this.GridTrans_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.GridTrans_Sheet1.RowHeader.Visible = false;
            this.GridTrans_Sheet1.Rows.Default.Height = 17F;
            this.GridTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // row17sizer
            // 
            this.row17sizer.Location = new System.Drawing.Point(278, 144);
            this.row17sizer.Name = "row17sizer";
            this.row17sizer.Size = new System.Drawing.Size(100, 18);
            this.row17sizer.TabIndex = 23;
            this.row17sizer.Text = "label9";
            this.row17sizer.Visible = false;
            // 
            // RowHeader20sizer
            // 
            this.RowHeader20sizer.Location = new System.Drawing.Point(288, 144);
            this.RowHeader20sizer.Name = "RowHeader20sizer";
            this.RowHeader20sizer.Size = new System.Drawing.Size(100, 20);
            this.RowHeader20sizer.TabIndex = 24;
            this.RowHeader20sizer.Text = "label9";
            this.RowHeader20sizer.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.btnTransDeleteLine);
            this.panel2.Controls.Add(this.btnTransAddLine);
            this.panel2.Controls.Add(this.cmbTransFilter);
            this.panel2.Controls.Add(this.btnTransCancel);
            this.panel2.Controls.Add(this.btnTransSave);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(856, 33);
            this.panel2.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(128, c_add);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(545, c_sol);
            this.label1.TabIndex = 28;
            this.label1.Text = "[Selected Module......might not have this]";
            // 
            // btnTransDeleteLine
            // 
            this.btnTransDeleteLine.Image = global::InterestNet.Properties.Resources.delete;
            this.btnTransDeleteLine.Location = new System.Drawing.Point(94, 3);
            this.btnTransDeleteLine.Name = "btnTransDeleteLine";
            this.btnTransDeleteLine.Size = new System.Drawing.Size(26, 26);
            this.btnTransDeleteLine.TabIndex = 3;
            this.btnTransDeleteLine.UseVisualStyleBackColor = true;
            this.btnTransDeleteLine.Click += new System.EventHandler(this.btnTransDeleteLine_Click);
            // 
            // btnTransAddLine
            // 
            this.btnTransAddLine.Image = global::InterestNet.Properties.Resources.add;
            this.btnTransAddLine.Location = new System.Drawing.Point(64, 3);
            this.btnTransAddLine.Name = "btnTransAddLine";
            this.btnTransAddLine.Size = new System.Drawing.Size(26, 26);
            this.btnTransAddLine.TabIndex = 2;
            this.btnTransAddLine.UseVisualStyleBackColor = true;
            this.btnTransAddLine.Click += new System.EventHandler(this.btnTransAddLine_Click);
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
            this.cmbTransFilter.Location = new System.Drawing.Point(696, 4);
            this.cmbTransFilter.Name = "cmbTransFilter";
            this.cmbTransFilter.Size = new System.Drawing.Size(133, 23);
            this.cmbTransFilter.TabIndex = 4;
            this.cmbTransFilter.SelectedIndexChanged += new System.EventHandler(this.cmbTransFilter_SelectedIndexChanged);
            // 
            // btnTransCancel
            // 
            this.btnTransCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnTransCancel.Location = new System.Drawing.Point(34, 3);
            this.btnTransCancel.Name = "btnTransCancel";
            this.btnTransCancel.Size = new System.Drawing.Size(26, 26);
            this.btnTransCancel.TabIndex = 1;
            this.btnTransCancel.UseVisualStyleBackColor = true;
            this.btnTransCancel.Click += new System.EventHandler(this.btnTransCancel_Click);
            // 
            // btnTransSave
            // 
            this.btnTransSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnTransSave.Location = new System.Drawing.Point(4, 3);
            this.btnTransSave.Name = "btnTransSave";
            this.btnTransSave.Size = new System.Drawing.Size(26, 26);
            this.btnTransSave.TabIndex = 0;
            this.btnTransSave.UseVisualStyleBackColor = true;
            this.btnTransSave.Click += new System.EventHandler(this.btnTransSave_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Controls.Add(this.lblOvrInt);
            this.panel1.Controls.Add(this.lblDefInt);
            this.panel1.Controls.Add(this.txtComputedOvrInt);
            this.panel1.Controls.Add(this.txtTranscriptOvrInt);
            this.panel1.Controls.Add(this.txtOvrIntAdjustment);
            this.panel1.Controls.Add(this.ddbRunTo);
            this.panel1.Controls.Add(this.cmbRunMethod);
            this.panel1.Controls.Add(this.txtComputedDefInt);
            this.panel1.Controls.Add(this.btnProcess);
            this.panel1.Controls.Add(this.txtTranscriptDefInt);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtDefIntAdjustment);
            this.panel1.Controls.Add(this.txtPrincipal);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtResult);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 339);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(856, 78);
            this.panel1.TabIndex = 1;
            // 
            // lblOvrInt
            // 
            this.lblOvrInt.AutoSize = true;
            this.lblOvrInt.BackColor = System.Drawing.Color.Transparent;
            this.lblOvrInt.Location = new System.Drawing.Point(256, 54);
            this.lblOvrInt.Name = "lblOvrInt";
            this.lblOvrInt.Size = new System.Drawing.Size(70, c_sol);
            this.lblOvrInt.TabIndex = 43;
            this.lblOvrInt.Text = "Overpayment";
            // 
            // lblDefInt
            // 
            this.lblDefInt.AutoSize = true;
            this.lblDefInt.BackColor = System.Drawing.Color.Transparent;
            this.lblDefInt.Location = new System.Drawing.Point(267, 29);
            this.lblDefInt.Name = "lblDefInt";
            this.lblDefInt.Size = new System.Drawing.Size(57, c_sol);
            this.lblDefInt.TabIndex = 42;
            this.lblDefInt.Text = "Deficiency";
            // 
            // txtComputedOvrInt
            // 
            this.txtComputedOvrInt.BackColor = System.Drawing.Color.White;
            this.txtComputedOvrInt.ForeColor = System.Drawing.Color.Red;
            this.txtComputedOvrInt.Location = new System.Drawing.Point(330, 51);
            this.txtComputedOvrInt.Name = "txtComputedOvrInt";
            this.txtComputedOvrInt.ReadOnly = true;
            this.txtComputedOvrInt.Size = new System.Drawing.Size(97, 20);
            this.txtComputedOvrInt.TabIndex = 39;
            this.txtComputedOvrInt.TabStop = false;
            this.txtComputedOvrInt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtTranscriptOvrInt
            // 
            this.txtTranscriptOvrInt.BackColor = System.Drawing.Color.White;
            this.txtTranscriptOvrInt.Location = new System.Drawing.Point(432, 51);
            this.txtTranscriptOvrInt.Name = "txtTranscriptOvrInt";
            this.txtTranscriptOvrInt.ReadOnly = true;
            this.txtTranscriptOvrInt.Size = new System.Drawing.Size(97, 20);
            this.txtTranscriptOvrInt.TabIndex = 40;
            this.txtTranscriptOvrInt.TabStop = false;
            this.txtTranscriptOvrInt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtOvrIntAdjustment
            // 
            this.txtOvrIntAdjustment.BackColor = System.Drawing.Color.White;
            this.txtOvrIntAdjustment.ForeColor = System.Drawing.Color.Red;
            this.txtOvrIntAdjustment.Location = new System.Drawing.Point(535, 51);
            this.txtOvrIntAdjustment.Name = "txtOvrIntAdjustment";
            this.txtOvrIntAdjustment.ReadOnly = true;
            this.txtOvrIntAdjustment.Size = new System.Drawing.Size(97, 20);
            this.txtOvrIntAdjustment.TabIndex = 41;
            this.txtOvrIntAdjustment.TabStop = false;
            this.txtOvrIntAdjustment.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ddbRunTo
            // 
            this.ddbRunTo.BeepOnError = false;
            this.ddbRunTo.DmiBlankDateAllowed = false;
            this.ddbRunTo.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbRunTo.HidePromptOnLeave = false;
            this.ddbRunTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbRunTo.IRSDate = true;
            this.ddbRunTo.Location = new System.Drawing.Point(50, 9);
            this.ddbRunTo.Mask = "00/00/0000";
            this.ddbRunTo.MaxLength = c_add;
            this.ddbRunTo.Name = "ddbRunTo";
            this.ddbRunTo.PeriodValue = false;
            this.ddbRunTo.PromptChar = ' ';
            this.ddbRunTo.Size = new System.Drawing.Size(80, 20);
            this.ddbRunTo.TabIndex = 5;
            this.ddbRunTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbRunTo.ValidatingType = null;
            this.ddbRunTo.WordWrap = false;
            this.ddbRunTo.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbRunTo_DmiInvalidDate);
            // 
            // cmbRunMethod
            // 
            this.cmbRunMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRunMethod.DropDownWidth = 180;
            this.cmbRunMethod.FormattingEnabled = true;
            this.cmbRunMethod.Items.AddRange(new object[] {
            "IRS Default",
            "Custom FED Run Method"});
            this.cmbRunMethod.Location = new System.Drawing.Point(80, 50);
            this.cmbRunMethod.Name = "cmbRunMethod";
            this.cmbRunMethod.Size = new System.Drawing.Size(170, 21);
            this.cmbRunMethod.TabIndex = 7;
            this.cmbRunMethod.SelectedIndexChanged += new System.EventHandler(this.cmbRunMethod_SelectedIndexChanged);
            // 
            // txtComputedDefInt
            // 
            this.txtComputedDefInt.BackColor = System.Drawing.Color.White;
            this.txtComputedDefInt.ForeColor = System.Drawing.Color.Red;
            this.txtComputedDefInt.Location = new System.Drawing.Point(330, 26);
            this.txtComputedDefInt.Name = "txtComputedDefInt";
            this.txtComputedDefInt.ReadOnly = true;
            this.txtComputedDefInt.Size = new System.Drawing.Size(97, 20);
            this.txtComputedDefInt.TabIndex = 29;
            this.txtComputedDefInt.TabStop = false;
            this.txtComputedDefInt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(4, 49);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(70, 23);
            this.btnProcess.TabIndex = 6;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // txtTranscriptDefInt
            // 
            this.txtTranscriptDefInt.BackColor = System.Drawing.Color.White;
            this.txtTranscriptDefInt.Location = new System.Drawing.Point(432, 26);
            this.txtTranscriptDefInt.Name = "txtTranscriptDefInt";
            this.txtTranscriptDefInt.ReadOnly = true;
            this.txtTranscriptDefInt.Size = new System.Drawing.Size(97, 20);
            this.txtTranscriptDefInt.TabIndex = 31;
            this.txtTranscriptDefInt.TabStop = false;
            this.txtTranscriptDefInt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(4, c_sol);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, c_sol);
            this.label2.TabIndex = 25;
            this.label2.Text = "Run To";
            // 
            // txtDefIntAdjustment
            // 
            this.txtDefIntAdjustment.BackColor = System.Drawing.Color.White;
            this.txtDefIntAdjustment.ForeColor = System.Drawing.Color.Red;
            this.txtDefIntAdjustment.Location = new System.Drawing.Point(535, 26);
            this.txtDefIntAdjustment.Name = "txtDefIntAdjustment";
            this.txtDefIntAdjustment.ReadOnly = true;
            this.txtDefIntAdjustment.Size = new System.Drawing.Size(97, 20);
            this.txtDefIntAdjustment.TabIndex = 33;
            this.txtDefIntAdjustment.TabStop = false;
            this.txtDefIntAdjustment.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtPrincipal
            // 
            this.txtPrincipal.BackColor = System.Drawing.SystemColors.Window;
            this.txtPrincipal.ForeColor = System.Drawing.Color.Red;
            this.txtPrincipal.Location = new System.Drawing.Point(638, 51);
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
            this.label3.Location = new System.Drawing.Point(122, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, c_sol);
            this.label3.TabIndex = 27;
            this.label3.Text = "Run Method";
            // 
            // txtResult
            // 
            this.txtResult.BackColor = System.Drawing.SystemColors.Window;
            this.txtResult.ForeColor = System.Drawing.Color.Red;
            this.txtResult.Location = new System.Drawing.Point(741, 51);
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.Size = new System.Drawing.Size(97, 20);
            this.txtResult.TabIndex = 37;
            this.txtResult.TabStop = false;
            this.txtResult.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(335, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, c_sol);
            this.label4.TabIndex = 30;
            this.label4.Text = "Computed Interest\r\n";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(805, 35);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(31, c_sol);
            this.label8.TabIndex = 38;
            this.label8.Text = "Total";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(436, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, c_sol);
            this.label5.TabIndex = 32;
            this.label5.Text = "Transcript Interest";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(687, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, c_sol);
            this.label7.TabIndex = 36;
            this.label7.Text = "Principal";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(535, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, c_sol);
            this.label6.TabIndex = 34;
            this.label6.Text = "Interest Adjustment";
            // 
            // SingleModuleCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSingLeMod);
            this.Name = "SingleModuleCtrl";
            this.Size = new System.Drawing.Size(856, 417);
            this.Load += new System.EventHandler(this.SingleModuleCtrl_Load);
            this.SizeChanged += new System.EventHandler(this.SingleModuleCtrl_SizeChanged);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.SingleModuleCtrl_Validating);
            this.pnlSingLeMod.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridTrans_Sheet1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }




    }
}
