namespace InterestNet
{
    public class ScheduleACtrl : System.Windows.Forms.UserControl
    {
        public delegate void CancelExitDlgt(System.Windows.Forms.UserControl ctrl);
        public delegate void saveDataDlgt(ScheduleACtrl ctrl, int modNo, int penNo);
        public delegate void closeDlgt(ScheduleACtrl ctrl);

        CancelExitDlgt cancelExitDlgt;
        saveDataDlgt saveDataHandler;
        closeDlgt closeHandler;
        public event CancelExitDlgt CancelExit
        {
            add
            {
                CancelExitDlgt exitHandler = cancelExitDlgt;
                CancelExitDlgt prevHandler;
                do
                {
                    prevHandler = exitHandler;
                    CancelExitDlgt curHandler = (CancelExitDlgt)System.Delegate.Combine(prevHandler, value);
                    exitHandler = System.Threading.Interlocked.CompareExchange(ref cancelExitDlgt, curHandler, prevHandler);
                } while (exitHandler != prevHandler);
            }
            remove
            {
                CancelExitDlgt exitHandler = cancelExitDlgt;
                CancelExitDlgt prevHandler;
                do
                {
                    prevHandler = exitHandler;
                    CancelExitDlgt curHandler = (CancelExitDlgt)System.Delegate.Remove(prevHandler, value);
                    exitHandler = System.Threading.Interlocked.CompareExchange(ref cancelExitDlgt, curHandler, prevHandler);
                } while (exitHandler != prevHandler);
            }
        }
        public event saveDataDlgt saveData
        {
            add
            {
                saveDataDlgt exitHandler = saveDataHandler;
                saveDataDlgt prevHandler;
                do
                {
                    prevHandler = exitHandler;
                    saveDataDlgt curHandler = (saveDataDlgt)System.Delegate.Combine(prevHandler, value);
                    exitHandler = System.Threading.Interlocked.CompareExchange(ref saveDataHandler, curHandler, prevHandler);
                } while (exitHandler != prevHandler);
            }
            remove
            {
                saveDataDlgt exitHandler = saveDataHandler;
                saveDataDlgt prevHandler;
                do
                {
                    prevHandler = exitHandler;
                    saveDataDlgt curHandler = (saveDataDlgt)System.Delegate.Remove(prevHandler, value);
                    exitHandler = System.Threading.Interlocked.CompareExchange(ref saveDataHandler, curHandler, prevHandler);
                } while (exitHandler != prevHandler);
            }
        }
        public event closeDlgt close
        {
            add
            {
                closeDlgt exitHandler = closeHandler;
                closeDlgt prevHandler;
                do
                {
                    prevHandler = exitHandler;
                    closeDlgt curHandler = (closeDlgt)System.Delegate.Combine(prevHandler, value);
                    exitHandler = System.Threading.Interlocked.CompareExchange(ref closeHandler, curHandler, prevHandler);
                } while (exitHandler != prevHandler);
            }
            remove
            {
                closeDlgt exitHandler = closeHandler;
                closeDlgt prevHandler;
                do
                {
                    prevHandler = exitHandler;
                    closeDlgt curHandler = (closeDlgt)System.Delegate.Remove(prevHandler, value);
                    exitHandler = System.Threading.Interlocked.CompareExchange(ref closeHandler, curHandler, prevHandler);
                } while (exitHandler != prevHandler);
            }
        }

        // ScheduleASpreadProcessing is the object that deals with the spread and the routine part of this program
        public ScheduleASpreadProcessing _sasp;
        // _modNo is set in the xxx.cs file that instatiates this control. 
        // It helps to identofy which module is being processed at this time
        int _modNo;
        // _penNo is set in the xxx.cs file that instatiates this control. 
        // It identifies the penalty being processed. 
        // We get some values from Penalty and Interest that we need
        int _penNo;
        IntNetCtrls _IC;
        // _formYear is set in the xxx.cs file that instatiates this control.
        // We use it to decide which schedule to show based on year and penalty type
        int _formYear;
        // _exceptionCode is the exception code from Part 1 - if 0 no problem
        int _exceptionCode;
        // _valueFromScheduleA is used if we have to return a value, like the penalty balance
        double _valueFromScheduleA;
        // PenCorpCalc
        TypedDataSets.dsPenEstPayCorp.PenEstCorpCalcRow _penCorpCalc;
        // PenIndCalc
        TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow _penIndCalc;
        // This will save the last selected range in a selection event in the spread so we know the range
        // selected if the user cuts or copies and then pastes
        FarPoint.Win.Spread.Model.CellRange _selRange;

        // This code is generated by the forms designer.
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Label lblSchA;
        private System.Windows.Forms.Panel pnlOptions;
        public System.Windows.Forms.RadioButton rbOption3;
        public System.Windows.Forms.RadioButton rbOption2;
        public System.Windows.Forms.RadioButton rbOption1;
        private System.Windows.Forms.Panel pnlMisc;
        public System.Windows.Forms.TextBox txtData3;
        public System.Windows.Forms.CheckBox chkData3;
        public System.Windows.Forms.ComboBox cmbData2;
        public System.Windows.Forms.CheckBox chkData1;
        public System.Windows.Forms.Label lblData3;
        public System.Windows.Forms.Label lblData2;
        public System.Windows.Forms.Label lblData1;
        public System.Windows.Forms.Panel panel3;
        public FarPoint.Win.Spread.FpSpread sprdSchA;
        public FarPoint.Win.Spread.SheetView sprdSchA_Sheet1;
        private System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.Label lblAdjustmentwarning;
        public System.Windows.Forms.Label lblAdjustmentwarning2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label col350w17sizer;
        private System.Windows.Forms.Label col4950sizer;
        private System.Windows.Forms.Label col1500sizer;

        public ScheduleACtrl()
        {
            InitializeComponent();

            InterestNet.ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);

            System.Windows.Forms.ToolTip _tt = new System.Windows.Forms.ToolTip();
            _tt.SetToolTip(btnSave, "Close");

            sprdSchA.InterfaceRenderer = null;
            sprdSchA.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
            sprdSchA.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            sprdSchA.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            sprdSchA.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
            ((FarPoint.Win.Spread.FpScrollBar)sprdSchA.HorizontalScrollBar).Renderer = null;
            ((FarPoint.Win.Spread.FpScrollBar)sprdSchA.VerticalScrollBar).Renderer = null;
            this.sprdSchA_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;
            sprdSchA_Sheet1.DataAutoSizeColumns = false;
            sprdSchA_Sheet1.DataAutoCellTypes = false;
            sprdSchA_Sheet1.DataAutoHeadings = false;

            lblAdjustmentwarning.Parent = sprdSchA;
            lblAdjustmentwarning2.Parent = sprdSchA;
            lblAdjustmentwarning2.BringToFront();
        }

        public int ModNo
        {
            set { _modNo = value; }
            get { return (_modNo); }
        }
        public int PenNo
        {
            set { _penNo = value; }
            get { return (_penNo); }
        }
        public IntNetCtrls IC
        {
            set { _IC = value; }
            get { return (_IC); }
        }
        public int ExceptionCode
        {
            set { _exceptionCode = value; }
            get { return (_exceptionCode); }
        }
        public int FormYear
        {
            set {_formYear = value;}
            get {return (_formYear);}
        }
        public double ValueFromScheduleA
        {
            set { _valueFromScheduleA = value; }
            get { return (_valueFromScheduleA); }
        }
        public TypedDataSets.dsPenEstPayCorp.PenEstCorpCalcRow PenCorpCalc
        {
            set { _penCorpCalc = value; }
            get { return (_penCorpCalc); }
        }
        public TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow PenIndCalc
        {
            set { _penIndCalc = value; }
            get { return (_penIndCalc); }
        }

        // These are rows and columns tha are used to size the sprd control
        // We need them in the sap object to run the sizer functions for the spread
        public float Col350Width
        {
            get
            {
                return (col350w17sizer.Width);
            }
        }
        public float Row17Height
        {
            get
            {
                return (col350w17sizer.Height);
            }
        }
        public float Col4950Width
        {
            get
            {
                return (col4950sizer.Width);
            }
        }
        public float Col1500Width
        {
            get
            {
                return (col1500sizer.Width);
            }
        }

        public void LoadData()
        {
            // If the class is not yet created - create it
            if (_sasp == null)
            {
                _sasp = new ScheduleASpreadProcessing(this);
            }

            _sasp.ModNo = _modNo;
            _sasp.PenNo = _penNo;
            _sasp.IC = _IC;
            _sasp.FormYR = _formYear;
            _sasp.ExceptionCode = _exceptionCode;
            _sasp.ValueFromScheduleA = _valueFromScheduleA;
            if (_penNo == 101001)
            {
                _sasp.PenCorpCalc = _penCorpCalc;
            }
            else
            {
                _sasp.PenIndCalc = _penIndCalc;
            }

            _sasp.LoadScheduleA();

            if (_penNo == 101001)
            {
                lblSchA.Text = "Corporate Estimate Tax Penalty - Schedule A";
            }
            else
            {
                lblSchA.Text = "IndividualEstimated Tax Penalty - Schedule AI";
            }


        }

        private void ScheduleACtrl_Leave(object sender, System.EventArgs e)
        {
        }

        private void ScheduleACtrl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            if (_penNo == 101001)
            {
                if (_sasp.IC.DMIPenEstPayCorp.PenEstCorpSchedA.GetChanges() != null ||
                    _IC.EstimatedPaymentParts124._epss.ExceptionOverride)
                {
                    _sasp.PostChangesToCalc();
                    saveDataHandler(this, _modNo, _penNo);
                }
            }
            else
            {
                if (_sasp.IC.DMIPenEstPayInd.PenEstIndSchedAI.GetChanges() != null ||
                    _IC.EstimatedPaymentParts124._epss.ExceptionOverride)
                {
                    _sasp.PostChangesToCalc();
                    saveDataHandler(this, _modNo, _penNo);
                }
            }
 
            closeHandler(this);
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            if (_penNo == 101001)
            {
                if (_IC.DMIPenEstPayCorp.PenEstCorpSchedA.GetChanges() != null)
                {
                    _IC.DMIPenEstPayCorp.PenEstCorpSchedA.RejectChanges();
                }
            }
            else
            {
                if (_IC.DMIPenEstPayInd.PenEstIndSchedAI.GetChanges() != null)
                {
                    _IC.DMIPenEstPayInd.PenEstIndSchedAI.RejectChanges();
                }
            }

            closeHandler(this);
        }

        private void chkData1_CheckedChanged(object sender, System.EventArgs e)
        {
            // if we are in the process of setting these miscs checks dont process
            // this response - we manually set them and then expect them to remain as set
            if (_sasp.CheckReset)
            {
                return;
            }

            _sasp.ProcessingMiscSetting(MiscData.chkData1);
        }
        private void txtData3_Leave(object sender, System.EventArgs e)
        {
            _sasp.ProcessingMiscSetting(MiscData.txtData3);
        }
        private void cmbData2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // if we are in the process of setting these miscs checks dont process
            // this response - we manually set them and then expect them to remain as set
            if (_sasp.CheckReset)
            {
                return;
            }

            _sasp.ProcessingMiscSetting(MiscData.cmbData2);
        }
        private void chkData3_CheckedChanged(object sender, System.EventArgs e)
        {
            // if we are in the process of setting these miscs checks dont process
            // this response - we manually set them and then expect them to remain as set
            if (_sasp.CheckReset)
            {
                return;
            }

            _sasp.ProcessingMiscSetting(MiscData.chkData3);
        }

        private void rbOption1_CheckedChanged(object sender, System.EventArgs e)
        {
            // if we are in the process of setting these miscs checks dont process
            // this response - we manually set them and then expect them to remain as set
            if (_sasp.CheckReset)
            {
                return;
            }

            if (rbOption1.Checked == false)
            {
                return;
            }
            _sasp.ProcessingOptionSetting(OptionParts.part1, rbOption1.Checked);
        }
        private void rbOption2_CheckedChanged(object sender, System.EventArgs e)
        {
            // if we are in the process of setting these miscs checks dont process
            // this response - we manually set them and then expect them to remain as set
            if (_sasp.CheckReset)
            {
                return;
            }

            if (rbOption2.Checked == false)
            {
                return;
            }
            _sasp.ProcessingOptionSetting(OptionParts.part2, rbOption2.Checked);
        }
        private void rbOption3_CheckedChanged(object sender, System.EventArgs e)
        {
            // if we are in the process of setting these miscs checks dont process
            // this response - we manually set them and then expect them to remain as set
            if (_sasp.CheckReset)
            {
                return;
            }

            if (rbOption3.Checked == false)
            {
                return;
            }
            _sasp.ProcessingOptionSetting(OptionParts.part3, rbOption3.Checked);
        }

        private void sprdSchA_LeaveCell(object sender, FarPoint.Win.Spread.LeaveCellEventArgs e)
        {
            // Any time we leave a cell - move to next row input column  
            // If the current column is less than 3 - move to column 3

            if (e.NewColumn < 3)
            {
                e.NewColumn = 3;
            }

            while (this.sprdSchA_Sheet1.Cells[e.NewRow, e.NewColumn].Locked)
            {
                // if NewRow is last row go back to row 0 and stop - otherwise go to next row and check again


                if (e.NewRow == this.sprdSchA_Sheet1.RowCount - 1)
                {
                    e.NewRow = 0;
                    return;
                }
                else
                {
                    e.NewRow = e.NewRow + 1;
                }
            }
        }

        private void sprdSchA_Change(object sender, FarPoint.Win.Spread.ChangeEventArgs e)
        {
            // if we are in the process of setting these miscs checks dont process
            // this response - we manually set them and then expect them to remain as set
            if (_sasp.CheckReset)
            {
                return;
            }


            bool check = _sasp.SchASpreadChange(e.Row, e.Column);

            if (check == false)
            {
                e.View.CancelCellEditing();
            }
        }

        private void SetSelection(FarPoint.Win.Spread.SheetView sheet, int row, int col, int rowCount, int colCount)
        {

            var m_SelectionModel = new FarPoint.Win.Spread.Model.DefaultSheetSelectionModel();
            m_SelectionModel.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
            m_SelectionModel.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Cell;

            sheet.Models.Selection = m_SelectionModel;

            m_SelectionModel.SetSelection(row, col, rowCount, colCount);
        }

        private void sprdSchA_ClipboardPasted(object sender, FarPoint.Win.Spread.ClipboardPastedEventArgs e)
        {


            sprdSchA_Change(sender, new FarPoint.Win.Spread.ChangeEventArgs(new FarPoint.Win.Spread.SpreadView(this.sprdSchA), this.sprdSchA_Sheet1.ActiveRowIndex, this.sprdSchA_Sheet1.ActiveColumnIndex));
        }

        private void sprdSchA_ClipboardPasting(object sender, FarPoint.Win.Spread.ClipboardPastingEventArgs e)
        {

            if (_selRange != null && (_selRange.ColumnCount > 1 || _selRange.RowCount > 1))
            {
                e.Handled = true;
            }

        }

        private void sprdSchA_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
        {

            _selRange = e.Range;

        }

        protected override void Dispose(bool disposing)
        {
            if (_sasp != null)
            {
                _sasp = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleACtrl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlMisc = new System.Windows.Forms.Panel();
            this.txtData3 = new System.Windows.Forms.TextBox();
            this.chkData3 = new System.Windows.Forms.CheckBox();
            this.cmbData2 = new System.Windows.Forms.ComboBox();
            this.chkData1 = new System.Windows.Forms.CheckBox();
            this.lblData3 = new System.Windows.Forms.Label();
            this.lblData2 = new System.Windows.Forms.Label();
            this.lblData1 = new System.Windows.Forms.Label();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.rbOption3 = new System.Windows.Forms.RadioButton();
            this.rbOption2 = new System.Windows.Forms.RadioButton();
            this.rbOption1 = new System.Windows.Forms.RadioButton();
            this.lblSchA = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblAdjustmentwarning2 = new System.Windows.Forms.Label();
            this.lblAdjustmentwarning = new System.Windows.Forms.Label();
            this.sprdSchA = new FarPoint.Win.Spread.FpSpread();
            this.sprdSchA_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.col350w17sizer = new System.Windows.Forms.Label();
            this.col4950sizer = new System.Windows.Forms.Label();
            this.col1500sizer = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnlMisc.SuspendLayout();
            this.pnlOptions.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSchA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSchA_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.pnlMisc);
            this.panel1.Controls.Add(this.pnlOptions);
            this.panel1.Controls.Add(this.lblSchA);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(798, 102);
            this.panel1.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Image = global::InterestNet.Properties.Resources.buttonClose2;
            this.btnSave.Location = new System.Drawing.Point(3, 1);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(26, 26);
            this.btnSave.TabIndex = 34;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pnlMisc
            // 
            this.pnlMisc.Controls.Add(this.txtData3);
            this.pnlMisc.Controls.Add(this.chkData3);
            this.pnlMisc.Controls.Add(this.cmbData2);
            this.pnlMisc.Controls.Add(this.chkData1);
            this.pnlMisc.Controls.Add(this.lblData3);
            this.pnlMisc.Controls.Add(this.lblData2);
            this.pnlMisc.Controls.Add(this.lblData1);
            this.pnlMisc.Location = new System.Drawing.Point(339, 27);
            this.pnlMisc.Name = "pnlMisc";
            this.pnlMisc.Size = new System.Drawing.Size(457, 70);
            this.pnlMisc.TabIndex = 33;
            // 
            // txtData3
            // 
            this.txtData3.Location = new System.Drawing.Point(328, 46);
            this.txtData3.Name = "txtData3";
            this.txtData3.Size = new System.Drawing.Size(46, 20);
            this.txtData3.TabIndex = 6;
            this.txtData3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtData3.Leave += new System.EventHandler(this.txtData3_Leave);
            // 
            // chkData3
            // 
            this.chkData3.AutoSize = true;
            this.chkData3.Location = new System.Drawing.Point(307, 49);
            this.chkData3.Name = "chkData3";
            this.chkData3.Size = new System.Drawing.Size(15, 14);
            this.chkData3.TabIndex = 5;
            this.chkData3.UseVisualStyleBackColor = true;
            this.chkData3.CheckedChanged += new System.EventHandler(this.chkData3_CheckedChanged);
            // 
            // cmbData2
            // 
            this.cmbData2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbData2.FormattingEnabled = true;
            this.cmbData2.Location = new System.Drawing.Point(307, 23);
            this.cmbData2.Name = "cmbData2";
            this.cmbData2.Size = new System.Drawing.Size(121, 21);
            this.cmbData2.TabIndex = 4;
            this.cmbData2.SelectedIndexChanged += new System.EventHandler(this.cmbData2_SelectedIndexChanged);
            // 
            // chkData1
            // 
            this.chkData1.AutoSize = true;
            this.chkData1.Location = new System.Drawing.Point(307, 5);
            this.chkData1.Name = "chkData1";
            this.chkData1.Size = new System.Drawing.Size(15, 14);
            this.chkData1.TabIndex = 3;
            this.chkData1.UseVisualStyleBackColor = true;
            this.chkData1.CheckedChanged += new System.EventHandler(this.chkData1_CheckedChanged);
            // 
            // lblData3
            // 
            this.lblData3.AutoSize = true;
            this.lblData3.Location = new System.Drawing.Point(12, 49);
            this.lblData3.Name = "lblData3";
            this.lblData3.Size = new System.Drawing.Size(35, 13);
            this.lblData3.TabIndex = 2;
            this.lblData3.Text = "label3";
            // 
            // lblData2
            // 
            this.lblData2.AutoSize = true;
            this.lblData2.Location = new System.Drawing.Point(12, 26);
            this.lblData2.Name = "lblData2";
            this.lblData2.Size = new System.Drawing.Size(35, 13);
            this.lblData2.TabIndex = 1;
            this.lblData2.Text = "label2";
            // 
            // lblData1
            // 
            this.lblData1.AutoSize = true;
            this.lblData1.Location = new System.Drawing.Point(12, 5);
            this.lblData1.Name = "lblData1";
            this.lblData1.Size = new System.Drawing.Size(35, 13);
            this.lblData1.TabIndex = 0;
            this.lblData1.Text = "label1";
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.rbOption3);
            this.pnlOptions.Controls.Add(this.rbOption2);
            this.pnlOptions.Controls.Add(this.rbOption1);
            this.pnlOptions.Location = new System.Drawing.Point(33, 27);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(300, 70);
            this.pnlOptions.TabIndex = 32;
            // 
            // rbOption3
            // 
            this.rbOption3.AutoSize = true;
            this.rbOption3.Location = new System.Drawing.Point(7, 47);
            this.rbOption3.Name = "rbOption3";
            this.rbOption3.Size = new System.Drawing.Size(85, 17);
            this.rbOption3.TabIndex = 2;
            this.rbOption3.TabStop = true;
            this.rbOption3.Text = "radioButton3";
            this.rbOption3.UseVisualStyleBackColor = true;
            this.rbOption3.CheckedChanged += new System.EventHandler(this.rbOption3_CheckedChanged);
            // 
            // rbOption2
            // 
            this.rbOption2.AutoSize = true;
            this.rbOption2.Location = new System.Drawing.Point(7, 24);
            this.rbOption2.Name = "rbOption2";
            this.rbOption2.Size = new System.Drawing.Size(85, 17);
            this.rbOption2.TabIndex = 1;
            this.rbOption2.TabStop = true;
            this.rbOption2.Text = "radioButton2";
            this.rbOption2.UseVisualStyleBackColor = true;
            this.rbOption2.CheckedChanged += new System.EventHandler(this.rbOption2_CheckedChanged);
            // 
            // rbOption1
            // 
            this.rbOption1.AutoSize = true;
            this.rbOption1.Location = new System.Drawing.Point(8, 3);
            this.rbOption1.Name = "rbOption1";
            this.rbOption1.Size = new System.Drawing.Size(85, 17);
            this.rbOption1.TabIndex = 0;
            this.rbOption1.TabStop = true;
            this.rbOption1.Text = "radioButton1";
            this.rbOption1.UseVisualStyleBackColor = true;
            this.rbOption1.CheckedChanged += new System.EventHandler(this.rbOption1_CheckedChanged);
            // 
            // lblSchA
            // 
            this.lblSchA.BackColor = System.Drawing.Color.Transparent;
            this.lblSchA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSchA.Location = new System.Drawing.Point(35, 7);
            this.lblSchA.Name = "lblSchA";
            this.lblSchA.Size = new System.Drawing.Size(435, 13);
            this.lblSchA.TabIndex = 31;
            this.lblSchA.Text = "Schedule A - ";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.lblAdjustmentwarning2);
            this.panel3.Controls.Add(this.lblAdjustmentwarning);
            this.panel3.Controls.Add(this.sprdSchA);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.col350w17sizer);
            this.panel3.Controls.Add(this.col4950sizer);
            this.panel3.Controls.Add(this.col1500sizer);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 102);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(798, 394);
            this.panel3.TabIndex = 2;
            // 
            // lblAdjustmentwarning2
            // 
            this.lblAdjustmentwarning2.BackColor = System.Drawing.Color.Transparent;
            this.lblAdjustmentwarning2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdjustmentwarning2.ForeColor = System.Drawing.Color.Red;
            this.lblAdjustmentwarning2.Location = new System.Drawing.Point(206, 327);
            this.lblAdjustmentwarning2.Name = "lblAdjustmentwarning2";
            this.lblAdjustmentwarning2.Size = new System.Drawing.Size(496, 18);
            this.lblAdjustmentwarning2.TabIndex = 3;
            this.lblAdjustmentwarning2.Text = "Also see page 3 of the 2006 Form 2220 instructions for the details of this adjustm" +
    "ent.  ";
            // 
            // lblAdjustmentwarning
            // 
            this.lblAdjustmentwarning.BackColor = System.Drawing.Color.Transparent;
            this.lblAdjustmentwarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdjustmentwarning.ForeColor = System.Drawing.Color.Red;
            this.lblAdjustmentwarning.Location = new System.Drawing.Point(123, 300);
            this.lblAdjustmentwarning.Name = "lblAdjustmentwarning";
            this.lblAdjustmentwarning.Size = new System.Drawing.Size(579, 53);
            this.lblAdjustmentwarning.TabIndex = 2;
            this.lblAdjustmentwarning.Text = resources.GetString("lblAdjustmentwarning.Text");
            // 
            // sprdSchA
            // 
            this.sprdSchA.AccessibleDescription = "";
            this.sprdSchA.BackColor = System.Drawing.Color.Transparent;
            this.sprdSchA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprdSchA.Location = new System.Drawing.Point(0, 0);
            this.sprdSchA.Name = "sprdSchA";
            this.sprdSchA.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprdSchA.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdSchA_Sheet1});
            this.sprdSchA.Size = new System.Drawing.Size(798, 376);
            this.sprdSchA.TabIndex = 1;
            this.sprdSchA.ClipboardPasting += new FarPoint.Win.Spread.ClipboardPastingEventHandler(this.sprdSchA_ClipboardPasting);
            this.sprdSchA.ClipboardPasted += new FarPoint.Win.Spread.ClipboardPastedEventHandler(this.sprdSchA_ClipboardPasted);
            this.sprdSchA.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.sprdSchA_SelectionChanged);
            this.sprdSchA.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.sprdSchA_Change);
            this.sprdSchA.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.sprdSchA_LeaveCell);
            // 
            // sprdSchA_Sheet1
            // 
            this.sprdSchA_Sheet1.Reset();
            this.sprdSchA_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprdSchA_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdSchA_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprdSchA_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdSchA_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprdSchA_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 376);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(798, 18);
            this.panel5.TabIndex = 0;
            // 
            // col350w17sizer
            // 
            this.col350w17sizer.Location = new System.Drawing.Point(152, 114);
            this.col350w17sizer.Name = "col350w17sizer";
            this.col350w17sizer.Size = new System.Drawing.Size(23, 17);
            this.col350w17sizer.TabIndex = 4;
            this.col350w17sizer.Text = "label1";
            // 
            // col4950sizer
            // 
            this.col4950sizer.Location = new System.Drawing.Point(224, 189);
            this.col4950sizer.Name = "col4950sizer";
            this.col4950sizer.Size = new System.Drawing.Size(375, 17);
            this.col4950sizer.TabIndex = 5;
            this.col4950sizer.Text = "label1";
            // 
            // col1500sizer
            // 
            this.col1500sizer.Location = new System.Drawing.Point(236, 220);
            this.col1500sizer.Name = "col1500sizer";
            this.col1500sizer.Size = new System.Drawing.Size(100, 17);
            this.col1500sizer.TabIndex = 6;
            this.col1500sizer.Text = "label1";
            // 
            // ScheduleACtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Name = "ScheduleACtrl";
            this.Size = new System.Drawing.Size(798, 496);
            this.Leave += new System.EventHandler(this.ScheduleACtrl_Leave);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.ScheduleACtrl_Validating);
            this.panel1.ResumeLayout(false);
            this.pnlMisc.ResumeLayout(false);
            this.pnlMisc.PerformLayout();
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdSchA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSchA_Sheet1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
