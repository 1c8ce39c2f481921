namespace SolWin
{
   public partial class Mainform
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      public System.Windows.Forms.Button btnBrowse;
      public System.Windows.Forms.TextBox txtPath;
      public System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		public System.Windows.Forms.Label lblRepDate;
		public System.Windows.Forms.Label lblSOLDate;
		public IxdaRix.DMIDateBox txtSOLDate;
		public IxdaRix.DMIDateBox txtRepDate;
		public System.Windows.Forms.Button btnProcess;
		public System.Windows.Forms.StatusStrip statusStrip1;
		public System.Windows.Forms.GroupBox grpBoxReps;
		public System.Windows.Forms.GroupBox grpBoxDates;
		public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
      public System.Windows.Forms.GroupBox grpBoxDirectory;
      public System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.Button btnSumRep;
		public System.Windows.Forms.Button btnSOLRep;
      public System.Windows.Forms.Label lblProcess;
		public System.Windows.Forms.GroupBox grpBoxProc;
      public System.Windows.Forms.Button btnCheckAll;
      public System.Windows.Forms.ToolTip toolTip1;
      public System.Windows.Forms.ToolStripStatusLabel tlStrpStatFile;
      public System.Windows.Forms.Button btnSOLProc;
      public System.Windows.Forms.Button btnDeleteLine;
      public System.Windows.Forms.Button btnAddLine;
      public System.Windows.Forms.Button btnCancelChgs;
      public System.Windows.Forms.Button btnSaveChgs;
      private FarPoint.Win.Spread.FpSpread GridSOL;
      private FarPoint.Win.Spread.SheetView GridSOL_Sheet1;
		private System.Windows.Forms.Label lblFilePath;
		private System.Windows.Forms.TextBox txtFiePath;
      private System.Windows.Forms.Label col260h20sizer;
      private System.Windows.Forms.Label col55sizer;
      private System.Windows.Forms.Label col78sizer;
      private System.Windows.Forms.Label col63sizer;
      private System.Windows.Forms.Label col77sizer;
      private System.Windows.Forms.Label col200sizer;
      private System.Windows.Forms.Label col28sizer;
      private System.Windows.Forms.Label col100sizer;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
               if (ASOL != null)
                  ASOL.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mainform));
      this.btnBrowse = new System.Windows.Forms.Button();
      this.txtPath = new System.Windows.Forms.TextBox();
      this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
      this.lblRepDate = new System.Windows.Forms.Label();
      this.lblSOLDate = new System.Windows.Forms.Label();
      this.txtSOLDate = new IxdaRix.DMIDateBox();
      this.txtRepDate = new IxdaRix.DMIDateBox();
      this.btnProcess = new System.Windows.Forms.Button();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.tlStrpStatFile = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.grpBoxReps = new System.Windows.Forms.GroupBox();
      this.btnSOLRep = new System.Windows.Forms.Button();
      this.btnSumRep = new System.Windows.Forms.Button();
      this.grpBoxDates = new System.Windows.Forms.GroupBox();
      this.btnSOLProc = new System.Windows.Forms.Button();
      this.lblProcess = new System.Windows.Forms.Label();
      this.grpBoxDirectory = new System.Windows.Forms.GroupBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.grpBoxProc = new System.Windows.Forms.GroupBox();
      this.btnCheckAll = new System.Windows.Forms.Button();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.btnDeleteLine = new System.Windows.Forms.Button();
      this.btnAddLine = new System.Windows.Forms.Button();
      this.btnCancelChgs = new System.Windows.Forms.Button();
      this.btnSaveChgs = new System.Windows.Forms.Button();
      this.GridSOL = new FarPoint.Win.Spread.FpSpread();
      this.GridSOL_Sheet1 = new FarPoint.Win.Spread.SheetView();
      this.lblFilePath = new System.Windows.Forms.Label();
      this.txtFiePath = new System.Windows.Forms.TextBox();
      this.col260h20sizer = new System.Windows.Forms.Label();
      this.col55sizer = new System.Windows.Forms.Label();
      this.col78sizer = new System.Windows.Forms.Label();
      this.col63sizer = new System.Windows.Forms.Label();
      this.col77sizer = new System.Windows.Forms.Label();
      this.col200sizer = new System.Windows.Forms.Label();
      this.col28sizer = new System.Windows.Forms.Label();
      this.col100sizer = new System.Windows.Forms.Label();
      this.statusStrip1.SuspendLayout();
      this.grpBoxReps.SuspendLayout();
      this.grpBoxDates.SuspendLayout();
      this.grpBoxDirectory.SuspendLayout();
      this.panel1.SuspendLayout();
      this.grpBoxProc.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.GridSOL)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.GridSOL_Sheet1)).BeginInit();
      this.SuspendLayout();
      // 
      // btnBrowse
      // 
      this.btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowse.Image")));
      this.btnBrowse.Location = new System.Drawing.Point(659, 17);
      this.btnBrowse.Name = "btnBrowse";
      this.btnBrowse.Size = new System.Drawing.Size(24, 24);
      this.btnBrowse.TabIndex = 1;
      this.toolTip1.SetToolTip(this.btnBrowse, "Select another DMI file.");
      this.btnBrowse.UseVisualStyleBackColor = true;
      this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
      // 
      // txtPath
      // 
      this.txtPath.Location = new System.Drawing.Point(9, 19);
      this.txtPath.Name = "txtPath";
      this.txtPath.ReadOnly = true;
      this.txtPath.Size = new System.Drawing.Size(644, 20);
      this.txtPath.TabIndex = 0;
      this.txtPath.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPath_KeyPress);
      // 
      // lblRepDate
      // 
      this.lblRepDate.AutoSize = true;
      this.lblRepDate.Location = new System.Drawing.Point(8, 23);
      this.lblRepDate.Name = "lblRepDate";
      this.lblRepDate.Size = new System.Drawing.Size(71, 13);
      this.lblRepDate.TabIndex = 4;
      this.lblRepDate.Text = "Report As Of:";
      // 
      // lblSOLDate
      // 
      this.lblSOLDate.AutoSize = true;
      this.lblSOLDate.Location = new System.Drawing.Point(158, 23);
      this.lblSOLDate.Name = "lblSOLDate";
      this.lblSOLDate.Size = new System.Drawing.Size(73, 13);
      this.lblSOLDate.TabIndex = 5;
      this.lblSOLDate.Text = "SOL Window:";
      // 
      // txtSOLDate
      // 
      this.txtSOLDate.BeepOnError = false;
      this.txtSOLDate.DmiBlankDateAllowed = false;
      this.txtSOLDate.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
      this.txtSOLDate.HidePromptOnLeave = false;
      this.txtSOLDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
      this.txtSOLDate.IRSDate = true;
      this.txtSOLDate.Location = new System.Drawing.Point(237, 20);
      this.txtSOLDate.Mask = "00/00/0000";
      this.txtSOLDate.MaxLength = 10;
      this.txtSOLDate.Name = "txtSOLDate";
      this.txtSOLDate.PeriodValue = false;
      this.txtSOLDate.PromptChar = ' ';
      this.txtSOLDate.Size = new System.Drawing.Size(67, 20);
      this.txtSOLDate.TabIndex = 9;
      this.txtSOLDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtSOLDate.ValidatingType = null;
      this.txtSOLDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.txtSOLDate_DmiInvalidDate);
      this.txtSOLDate.Enter += new System.EventHandler(this.txtRepDate_Enter);
      // 
      // txtRepDate
      // 
      this.txtRepDate.BeepOnError = false;
      this.txtRepDate.DmiBlankDateAllowed = false;
      this.txtRepDate.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
      this.txtRepDate.HidePromptOnLeave = false;
      this.txtRepDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
      this.txtRepDate.IRSDate = true;
      this.txtRepDate.Location = new System.Drawing.Point(85, 20);
      this.txtRepDate.Mask = "00/00/0000";
      this.txtRepDate.MaxLength = 10;
      this.txtRepDate.Name = "txtRepDate";
      this.txtRepDate.PeriodValue = false;
      this.txtRepDate.PromptChar = ' ';
      this.txtRepDate.Size = new System.Drawing.Size(67, 20);
      this.txtRepDate.TabIndex = 8;
      this.txtRepDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtRepDate.ValidatingType = null;
      this.txtRepDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.txtRepDate_DmiInvalidDate);
      this.txtRepDate.Enter += new System.EventHandler(this.txtRepDate_Enter);
      // 
      // btnProcess
      // 
      this.btnProcess.Location = new System.Drawing.Point(136, 18);
      this.btnProcess.Name = "btnProcess";
      this.btnProcess.Size = new System.Drawing.Size(97, 23);
      this.btnProcess.TabIndex = 10;
      this.btnProcess.Text = "Process Files";
      this.btnProcess.UseVisualStyleBackColor = true;
      this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpStatFile,
            this.toolStripStatusLabel1});
      this.statusStrip1.Location = new System.Drawing.Point(0, 694);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(837, 24);
      this.statusStrip1.TabIndex = 13;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // tlStrpStatFile
      // 
      this.tlStrpStatFile.AutoSize = false;
      this.tlStrpStatFile.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
      this.tlStrpStatFile.Name = "tlStrpStatFile";
      this.tlStrpStatFile.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this.tlStrpStatFile.Size = new System.Drawing.Size(605, 19);
      this.tlStrpStatFile.Text = "FileCount";
      this.tlStrpStatFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // toolStripStatusLabel1
      // 
      this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
      this.toolStripStatusLabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
      this.toolStripStatusLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
      this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
      this.toolStripStatusLabel1.Size = new System.Drawing.Size(71, 19);
      this.toolStripStatusLabel1.Text = "StatusLabel";
      // 
      // grpBoxReps
      // 
      this.grpBoxReps.BackColor = System.Drawing.SystemColors.Control;
      this.grpBoxReps.Controls.Add(this.btnSOLRep);
      this.grpBoxReps.Controls.Add(this.btnSumRep);
      this.grpBoxReps.Location = new System.Drawing.Point(3, 3);
      this.grpBoxReps.Name = "grpBoxReps";
      this.grpBoxReps.Size = new System.Drawing.Size(226, 51);
      this.grpBoxReps.TabIndex = 14;
      this.grpBoxReps.TabStop = false;
      this.grpBoxReps.Text = "Reports";
      // 
      // btnSOLRep
      // 
      this.btnSOLRep.Location = new System.Drawing.Point(120, 18);
      this.btnSOLRep.Name = "btnSOLRep";
      this.btnSOLRep.Size = new System.Drawing.Size(97, 23);
      this.btnSOLRep.TabIndex = 7;
      this.btnSOLRep.Text = "SOL Report";
      this.btnSOLRep.UseVisualStyleBackColor = true;
      this.btnSOLRep.Click += new System.EventHandler(this.lstReports_DoubleClick);
      // 
      // btnSumRep
      // 
      this.btnSumRep.Location = new System.Drawing.Point(9, 18);
      this.btnSumRep.Name = "btnSumRep";
      this.btnSumRep.Size = new System.Drawing.Size(105, 23);
      this.btnSumRep.TabIndex = 6;
      this.btnSumRep.Text = "Summary Report";
      this.btnSumRep.UseVisualStyleBackColor = true;
      this.btnSumRep.Click += new System.EventHandler(this.lstReports_DoubleClick);
      // 
      // grpBoxDates
      // 
      this.grpBoxDates.BackColor = System.Drawing.SystemColors.Control;
      this.grpBoxDates.Controls.Add(this.btnSOLProc);
      this.grpBoxDates.Controls.Add(this.lblRepDate);
      this.grpBoxDates.Controls.Add(this.lblSOLDate);
      this.grpBoxDates.Controls.Add(this.txtSOLDate);
      this.grpBoxDates.Controls.Add(this.txtRepDate);
      this.grpBoxDates.Location = new System.Drawing.Point(235, 3);
      this.grpBoxDates.Name = "grpBoxDates";
      this.grpBoxDates.Size = new System.Drawing.Size(343, 51);
      this.grpBoxDates.TabIndex = 15;
      this.grpBoxDates.TabStop = false;
      this.grpBoxDates.Text = "SOL Dates";
      // 
      // btnSOLProc
      // 
      this.btnSOLProc.Enabled = false;
      this.btnSOLProc.Image = ((System.Drawing.Image)(resources.GetObject("btnSOLProc.Image")));
      this.btnSOLProc.Location = new System.Drawing.Point(310, 18);
      this.btnSOLProc.Name = "btnSOLProc";
      this.btnSOLProc.Size = new System.Drawing.Size(24, 24);
      this.btnSOLProc.TabIndex = 10;
      this.toolTip1.SetToolTip(this.btnSOLProc, "Click to evaluate SOL Data.");
      this.btnSOLProc.UseVisualStyleBackColor = true;
      this.btnSOLProc.Click += new System.EventHandler(this.btnSOLProc_Click);
      // 
      // lblProcess
      // 
      this.lblProcess.AutoSize = true;
      this.lblProcess.Location = new System.Drawing.Point(8, 23);
      this.lblProcess.MaximumSize = new System.Drawing.Size(165, 26);
      this.lblProcess.Name = "lblProcess";
      this.lblProcess.Size = new System.Drawing.Size(51, 13);
      this.lblProcess.TabIndex = 13;
      this.lblProcess.Text = "Process: ";
      // 
      // grpBoxDirectory
      // 
      this.grpBoxDirectory.BackColor = System.Drawing.SystemColors.Control;
      this.grpBoxDirectory.Controls.Add(this.txtPath);
      this.grpBoxDirectory.Controls.Add(this.btnBrowse);
      this.grpBoxDirectory.Location = new System.Drawing.Point(3, 38);
      this.grpBoxDirectory.Name = "grpBoxDirectory";
      this.grpBoxDirectory.Size = new System.Drawing.Size(697, 50);
      this.grpBoxDirectory.TabIndex = 16;
      this.grpBoxDirectory.TabStop = false;
      this.grpBoxDirectory.Text = "Current DMI file";
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.panel1.Controls.Add(this.grpBoxDates);
      this.panel1.Controls.Add(this.grpBoxProc);
      this.panel1.Controls.Add(this.grpBoxReps);
      this.panel1.Location = new System.Drawing.Point(0, 635);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(828, 57);
      this.panel1.TabIndex = 17;
      // 
      // grpBoxProc
      // 
      this.grpBoxProc.Controls.Add(this.lblProcess);
      this.grpBoxProc.Controls.Add(this.btnProcess);
      this.grpBoxProc.Location = new System.Drawing.Point(584, 3);
      this.grpBoxProc.Name = "grpBoxProc";
      this.grpBoxProc.Size = new System.Drawing.Size(241, 51);
      this.grpBoxProc.TabIndex = 19;
      this.grpBoxProc.TabStop = false;
      this.grpBoxProc.Text = "Processing";
      this.grpBoxProc.Visible = false;
      // 
      // btnCheckAll
      // 
      this.btnCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAll.Image")));
      this.btnCheckAll.Location = new System.Drawing.Point(759, 91);
      this.btnCheckAll.Name = "btnCheckAll";
      this.btnCheckAll.Size = new System.Drawing.Size(24, 24);
      this.btnCheckAll.TabIndex = 5;
      this.toolTip1.SetToolTip(this.btnCheckAll, "Click to select/deselect all clients for reporting. ");
      this.btnCheckAll.UseVisualStyleBackColor = true;
      this.btnCheckAll.Visible = false;
      this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
      // 
      // toolTip1
      // 
      this.toolTip1.AutoPopDelay = 10000;
      this.toolTip1.InitialDelay = 1500;
      this.toolTip1.ReshowDelay = 100;
      // 
      // btnDeleteLine
      // 
      this.btnDeleteLine.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteLine.Image")));
      this.btnDeleteLine.Location = new System.Drawing.Point(55, 92);
      this.btnDeleteLine.Name = "btnDeleteLine";
      this.btnDeleteLine.Size = new System.Drawing.Size(26, 26);
      this.btnDeleteLine.TabIndex = 19;
      this.toolTip1.SetToolTip(this.btnDeleteLine, "Remove DMI file from SOL Tracking");
      this.btnDeleteLine.UseVisualStyleBackColor = true;
      this.btnDeleteLine.Click += new System.EventHandler(this.btnDeleteLine_Click);
      // 
      // btnAddLine
      // 
      this.btnAddLine.Image = ((System.Drawing.Image)(resources.GetObject("btnAddLine.Image")));
      this.btnAddLine.Location = new System.Drawing.Point(23, 92);
      this.btnAddLine.Name = "btnAddLine";
      this.btnAddLine.Size = new System.Drawing.Size(26, 26);
      this.btnAddLine.TabIndex = 18;
      this.toolTip1.SetToolTip(this.btnAddLine, "Add DMI file to SOL Tracking");
      this.btnAddLine.UseVisualStyleBackColor = true;
      this.btnAddLine.Click += new System.EventHandler(this.btnAddLine_Click);
      // 
      // btnCancelChgs
      // 
      this.btnCancelChgs.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelChgs.Image")));
      this.btnCancelChgs.Location = new System.Drawing.Point(41, 4);
      this.btnCancelChgs.Name = "btnCancelChgs";
      this.btnCancelChgs.Size = new System.Drawing.Size(26, 26);
      this.btnCancelChgs.TabIndex = 21;
      this.toolTip1.SetToolTip(this.btnCancelChgs, "Cancel Changes");
      this.btnCancelChgs.UseVisualStyleBackColor = true;
      this.btnCancelChgs.Click += new System.EventHandler(this.btnCancelChgs_Click);
      // 
      // btnSaveChgs
      // 
      this.btnSaveChgs.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChgs.Image")));
      this.btnSaveChgs.Location = new System.Drawing.Point(9, 4);
      this.btnSaveChgs.Name = "btnSaveChgs";
      this.btnSaveChgs.Size = new System.Drawing.Size(26, 26);
      this.btnSaveChgs.TabIndex = 20;
      this.toolTip1.SetToolTip(this.btnSaveChgs, "Save Changes");
      this.btnSaveChgs.UseVisualStyleBackColor = true;
      this.btnSaveChgs.EnabledChanged += new System.EventHandler(this.btnSaveChgs_EnabledChanged);
      this.btnSaveChgs.Click += new System.EventHandler(this.btnSaveChgs_Click);
      // 
      // GridSOL
      // 
      this.GridSOL.AccessibleDescription = "";
      this.GridSOL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.GridSOL.EditModeReplace = true;
      this.GridSOL.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
      this.GridSOL.Location = new System.Drawing.Point(23, 124);
      this.GridSOL.Name = "GridSOL";
      this.GridSOL.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.GridSOL_Sheet1});
      this.GridSOL.Size = new System.Drawing.Size(783, 442);
      this.GridSOL.TabIndex = 22;
      this.GridSOL.EditModeStarting += new FarPoint.Win.Spread.EditModeStartingEventHandler(this.GridSOL_EditModeStarting);
      this.GridSOL.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.GridSOL_SelectionChanged);
      this.GridSOL.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.GridSOL_Change);
      this.GridSOL.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.GridSOL_EnterCell);
      this.GridSOL.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridSOL_CellClick);
      this.GridSOL.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.GridSOL_ButtonClicked);
      this.GridSOL.SubEditorClosed += new FarPoint.Win.Spread.SubEditorClosedEventHandler(this.GridSOL_SubEditorClosed);
      this.GridSOL.SubEditorOpening += new FarPoint.Win.Spread.SubEditorOpeningEventHandler(this.GridSOL_SubEditorOpening);
      this.GridSOL.Resize += new System.EventHandler(this.GridSOL_Resize);
      this.GridSOL.SetActiveViewport(0, -1, -1);
      // 
      // GridSOL_Sheet1
      // 
      this.GridSOL_Sheet1.Reset();
      this.GridSOL_Sheet1.SheetName = "Sheet1";
      // Formulas and custom names must be loaded with R1C1 reference style
      this.GridSOL_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
      this.GridSOL_Sheet1.ColumnCount = 12;
      this.GridSOL_Sheet1.RowCount = 0;
      this.GridSOL_Sheet1.ActiveColumnIndex = -1;
      this.GridSOL_Sheet1.ActiveRowIndex = -1;
      this.GridSOL_Sheet1.RowHeader.Columns.Default.Resizable = false;
      this.GridSOL_Sheet1.RowHeader.Visible = false;
      // Cell formatting for columns that contain formulas must be loaded with R1C1 reference style
      this.GridSOL_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
      // 
      // lblFilePath
      // 
      this.lblFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblFilePath.AutoSize = true;
      this.lblFilePath.Location = new System.Drawing.Point(20, 584);
      this.lblFilePath.Name = "lblFilePath";
      this.lblFilePath.Size = new System.Drawing.Size(93, 13);
      this.lblFilePath.TabIndex = 23;
      this.lblFilePath.Text = "Selected File Path";
      // 
      // txtFiePath
      // 
      this.txtFiePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.txtFiePath.Location = new System.Drawing.Point(23, 600);
      this.txtFiePath.Name = "txtFiePath";
      this.txtFiePath.ReadOnly = true;
      this.txtFiePath.Size = new System.Drawing.Size(677, 20);
      this.txtFiePath.TabIndex = 24;
      // 
      // col260h20sizer
      // 
      this.col260h20sizer.Location = new System.Drawing.Point(350, 257);
      this.col260h20sizer.Name = "col260h20sizer";
      this.col260h20sizer.Size = new System.Drawing.Size(260, 20);
      this.col260h20sizer.TabIndex = 25;
      this.col260h20sizer.Text = "label1";
      // 
      // col55sizer
      // 
      this.col55sizer.Location = new System.Drawing.Point(288, 349);
      this.col55sizer.Name = "col55sizer";
      this.col55sizer.Size = new System.Drawing.Size(55, 20);
      this.col55sizer.TabIndex = 26;
      this.col55sizer.Text = "label1";
      // 
      // col78sizer
      // 
      this.col78sizer.Location = new System.Drawing.Point(288, 406);
      this.col78sizer.Name = "col78sizer";
      this.col78sizer.Size = new System.Drawing.Size(78, 20);
      this.col78sizer.TabIndex = 27;
      this.col78sizer.Text = "label1";
      // 
      // col63sizer
      // 
      this.col63sizer.Location = new System.Drawing.Point(279, 447);
      this.col63sizer.Name = "col63sizer";
      this.col63sizer.Size = new System.Drawing.Size(63, 20);
      this.col63sizer.TabIndex = 28;
      this.col63sizer.Text = "label1";
      // 
      // col77sizer
      // 
      this.col77sizer.Location = new System.Drawing.Point(393, 326);
      this.col77sizer.Name = "col77sizer";
      this.col77sizer.Size = new System.Drawing.Size(77, 20);
      this.col77sizer.TabIndex = 29;
      this.col77sizer.Text = "label1";
      // 
      // col200sizer
      // 
      this.col200sizer.Location = new System.Drawing.Point(441, 418);
      this.col200sizer.Name = "col200sizer";
      this.col200sizer.Size = new System.Drawing.Size(200, 20);
      this.col200sizer.TabIndex = 30;
      this.col200sizer.Text = "label1";
      // 
      // col28sizer
      // 
      this.col28sizer.Location = new System.Drawing.Point(489, 458);
      this.col28sizer.Name = "col28sizer";
      this.col28sizer.Size = new System.Drawing.Size(28, 20);
      this.col28sizer.TabIndex = 31;
      this.col28sizer.Text = "label1";
      // 
      // col100sizer
      // 
      this.col100sizer.Location = new System.Drawing.Point(193, 364);
      this.col100sizer.Name = "col100sizer";
      this.col100sizer.Size = new System.Drawing.Size(100, 20);
      this.col100sizer.TabIndex = 32;
      this.col100sizer.Text = "label1";
      // 
      // Mainform
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.txtFiePath);
      this.Controls.Add(this.lblFilePath);
      this.Controls.Add(this.btnCancelChgs);
      this.Controls.Add(this.btnSaveChgs);
      this.Controls.Add(this.btnDeleteLine);
      this.Controls.Add(this.btnAddLine);
      this.Controls.Add(this.btnCheckAll);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.grpBoxDirectory);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.GridSOL);
      this.Controls.Add(this.col77sizer);
      this.Controls.Add(this.col260h20sizer);
      this.Controls.Add(this.col55sizer);
      this.Controls.Add(this.col78sizer);
      this.Controls.Add(this.col63sizer);
      this.Controls.Add(this.col200sizer);
      this.Controls.Add(this.col28sizer);
      this.Controls.Add(this.col100sizer);
      this.Name = "Mainform";
      this.Size = new System.Drawing.Size(837, 718);
      this.Load += new System.EventHandler(this.Mainform_Load);
      this.Move += new System.EventHandler(this.Mainform_Move);
      this.Resize += new System.EventHandler(this.Mainform_Resize);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.grpBoxReps.ResumeLayout(false);
      this.grpBoxDates.ResumeLayout(false);
      this.grpBoxDates.PerformLayout();
      this.grpBoxDirectory.ResumeLayout(false);
      this.grpBoxDirectory.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.grpBoxProc.ResumeLayout(false);
      this.grpBoxProc.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.GridSOL)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.GridSOL_Sheet1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

        }

        #endregion
    }
}
