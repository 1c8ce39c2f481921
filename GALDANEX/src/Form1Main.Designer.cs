namespace GALDANEX
{
    partial class Form1Main
    {
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.ComboBox cboCompany;
        private System.Windows.Forms.Button btnProcess;
        public System.Windows.Forms.CheckBox chkOutputFtm;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Panel pnlFind;
        private System.Windows.Forms.ComboBox cboFind;
        private System.Windows.Forms.ComboBox cboReplace;
        private System.Windows.Forms.Button btnFindNext;
        private System.Windows.Forms.Button btnReplace;
        private System.Windows.Forms.Button btnReplaceAll;
        private System.Windows.Forms.Button btnSaveText;
        private System.Windows.Forms.Label lblLines;
        private System.Windows.Forms.ListBox lstFiles;
        private System.Windows.Forms.RichTextBox RTB;
        private FarPoint.Win.Spread.FpSpread fpSpread1;
        private FarPoint.Win.Spread.SheetView fpSpread1_Sheet1;

        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblCompany = new System.Windows.Forms.Label();
            this.cboCompany = new System.Windows.Forms.ComboBox();
            this.btnProcess = new System.Windows.Forms.Button();
            this.chkOutputFtm = new System.Windows.Forms.CheckBox();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pnlFind = new System.Windows.Forms.Panel();
            this.cboFind = new System.Windows.Forms.ComboBox();
            this.cboReplace = new System.Windows.Forms.ComboBox();
            this.btnFindNext = new System.Windows.Forms.Button();
            this.btnReplace = new System.Windows.Forms.Button();
            this.btnReplaceAll = new System.Windows.Forms.Button();
            this.btnSaveText = new System.Windows.Forms.Button();
            this.lblLines = new System.Windows.Forms.Label();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.RTB = new System.Windows.Forms.RichTextBox();
            this.fpSpread1 = new FarPoint.Win.Spread.FpSpread();
            this.fpSpread1_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlTop.SuspendLayout();
            this.pnlFind.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblCompany);
            this.pnlTop.Controls.Add(this.cboCompany);
            this.pnlTop.Controls.Add(this.btnProcess);
            this.pnlTop.Controls.Add(this.chkOutputFtm);
            this.pnlTop.Controls.Add(this.progressBar2);
            this.pnlTop.Controls.Add(this.lblStatus);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Height = 32;
            this.pnlTop.Name = "pnlTop";
            this.lblCompany.Location = new System.Drawing.Point(6, 9);
            this.lblCompany.Size = new System.Drawing.Size(56, 16);
            this.lblCompany.Text = "Company:";
            this.cboCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCompany.Location = new System.Drawing.Point(64, 5);
            this.cboCompany.Name = "cboCompany";
            this.cboCompany.Size = new System.Drawing.Size(200, 21);
            this.cboCompany.SelectedIndexChanged += new System.EventHandler(this.cboCompany_SelectedIndexChanged);
            this.btnProcess.Location = new System.Drawing.Point(272, 4);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(75, 23);
            this.btnProcess.Text = "Process";
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            this.chkOutputFtm.Location = new System.Drawing.Point(356, 7);
            this.chkOutputFtm.Name = "chkOutputFtm";
            this.chkOutputFtm.Size = new System.Drawing.Size(96, 18);
            this.chkOutputFtm.Text = "Output FTM";
            this.progressBar2.Location = new System.Drawing.Point(458, 6);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(150, 20);
            this.lblStatus.Location = new System.Drawing.Point(616, 9);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(200, 16);
            // 
            // pnlFind
            // 
            this.pnlFind.Controls.Add(this.cboFind);
            this.pnlFind.Controls.Add(this.btnFindNext);
            this.pnlFind.Controls.Add(this.cboReplace);
            this.pnlFind.Controls.Add(this.btnReplace);
            this.pnlFind.Controls.Add(this.btnReplaceAll);
            this.pnlFind.Controls.Add(this.btnSaveText);
            this.pnlFind.Controls.Add(this.lblLines);
            this.pnlFind.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFind.Height = 30;
            this.pnlFind.Name = "pnlFind";
            this.cboFind.Location = new System.Drawing.Point(6, 5);
            this.cboFind.Size = new System.Drawing.Size(150, 21);
            this.btnFindNext.Location = new System.Drawing.Point(160, 4);
            this.btnFindNext.Size = new System.Drawing.Size(70, 23);
            this.btnFindNext.Text = "Find Next";
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            this.cboReplace.Location = new System.Drawing.Point(236, 5);
            this.cboReplace.Size = new System.Drawing.Size(150, 21);
            this.btnReplace.Location = new System.Drawing.Point(390, 4);
            this.btnReplace.Size = new System.Drawing.Size(70, 23);
            this.btnReplace.Text = "Replace";
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            this.btnReplaceAll.Location = new System.Drawing.Point(464, 4);
            this.btnReplaceAll.Size = new System.Drawing.Size(80, 23);
            this.btnReplaceAll.Text = "Replace All";
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            this.btnSaveText.Location = new System.Drawing.Point(552, 4);
            this.btnSaveText.Size = new System.Drawing.Size(75, 23);
            this.btnSaveText.Text = "Save Text";
            this.btnSaveText.Click += new System.EventHandler(this.btnSaveText_Click);
            this.lblLines.Location = new System.Drawing.Point(636, 9);
            this.lblLines.Size = new System.Drawing.Size(120, 16);
            // 
            // lstFiles
            // 
            this.lstFiles.Dock = System.Windows.Forms.DockStyle.Left;
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Width = 120;
            this.lstFiles.SelectedIndexChanged += new System.EventHandler(this.lstFiles_SelectedIndexChanged);
            // 
            // RTB
            // 
            this.RTB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB.HideSelection = false;
            this.RTB.Name = "RTB";
            this.RTB.WordWrap = false;
            // 
            // fpSpread1
            // 
            this.fpSpread1.Dock = System.Windows.Forms.DockStyle.Right;
            this.fpSpread1.Name = "fpSpread1";
            this.fpSpread1.Width = 430;
            this.fpSpread1.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.fpSpread1_Sheet1 });
            this.fpSpread1_Sheet1.SheetName = "Sheet1";
            this.fpSpread1.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread1_CellClick);
            this.fpSpread1.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread1_CellDoubleClick);
            // 
            // Form1Main
            // 
            this.Controls.Add(this.RTB);
            this.Controls.Add(this.fpSpread1);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.pnlFind);
            this.Controls.Add(this.pnlTop);
            this.Name = "Form1Main";
            this.Size = new System.Drawing.Size(1000, 600);
            this.pnlTop.ResumeLayout(false);
            this.pnlFind.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
