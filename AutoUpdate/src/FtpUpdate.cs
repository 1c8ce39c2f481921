/*
 * Shows a fixed-size dialog that lists three update categories in a grid. The categories are
 * interest rates, either system updates or system data, and knowledge base. The user ticks the
 * ones to process, and the choices go back to the host through the process event. The constructor
 * builds a three-row DataTable and binds it to the grid. The host then sets the licence flag, one
 * size property per category, the training flag and a status message, and shows the form. Each
 * size setter fills a row's text, pre-ticks it and raises a per-row flag. Load uses those flags to
 * bold rows, hide the grid or the knowledge-base row, and decide the Process button. Cell clicks
 * toggle the ticks, and Process hands four booleans to the host and acts on its integer reply.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security;
using DataVdb;
using System.Windows.Forms;


namespace AutoUpdate
{
    /// <summary>
    /// State is split in two: dtUpdates holds each row's text and tick, and the three bold flags
    /// record which rows actually have an update.
    /// </summary>
    public class FtpUpdate : System.Windows.Forms.Form
    {
        #region Declares/Delegates

        /// <summary>
        /// The only way the selections leave this form; the Process button raises it with one
        /// boolean per category.
        /// </summary>
        public event processUpdates process;
        /// <summary>
        /// Return value: 0 just closes the dialog, 99 shows the splash screen modally before
        /// closing, and any other value closes.
        /// </summary>
        public delegate int processUpdates(bool IntData, bool suData, bool hlpData, bool sdData);

        /// <summary>
        /// Column 0 is the description string and column 1 the Select boolean. Only build_dt adds
        /// rows, so the table always has exactly three.
        /// </summary>
        private System.Data.DataTable dtUpdates;
        /// <summary>
        /// Set by IntFileSize; it gates toggling row 0 in CellClick and bolding it in Load.
        /// </summary>
        private bool bBoldFirtRow;
        /// <summary>
        /// Written by both UpdFileSize and UpdSdFileSize, because whichever of them applies owns
        /// row 1.
        /// </summary>
        private bool bBoldSecRow;
        /// <summary>
        /// Set by HldFileSize; it gates toggling and bolding of row 2.
        /// </summary>
        private bool bBoldThrdRow;
        /// <summary>
        /// Read only in Load, to centre the dialog, so it must be a live form by the time the
        /// dialog is shown.
        /// </summary>
        private System.Windows.Forms.Form _frmMain;
        /// <summary>
        /// Defaults to false, so unless the host sets ValidLic to true, Load leaves Process
        /// disabled.
        /// </summary>
        private bool _bValidLic;
        /// <summary>
        /// Defaults to false, which makes Load hide the knowledge-base row.
        /// </summary>
        private bool bTrainInstalled;
        /// <summary>
        /// Chooses in build_dt whether row 1 is system updates (false) or system data (true).
        /// </summary>
        private bool irsUdate;
        /// <summary>
        /// Row indices into dtUpdates; -1 marks the category that was not built.
        /// </summary>
        private int intUpdRow;
        private int sdUpdRow;
        private int sysUpdRow;
        private int helpUpdRow;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pntmain;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.DataGridView dgvUpdates;
        private System.Windows.Forms.Label lblselMsg;
        private System.Windows.Forms.CheckBox chkReminder;
        private System.Windows.Forms.Label lblProcessMsg;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label lblExpiredLic;
        /// <summary>
        /// Invisible layout helper: its scaled width sets column 0 and its scaled height sets each
        /// row height.
        /// </summary>
        private System.Windows.Forms.Label col250w22sizer;
        /// <summary>
        /// Its scaled width sets column 1.
        /// </summary>
        private System.Windows.Forms.Label col75sizer;

        #endregion

        #region constructors
        //********************************************************************************
        // Constructors
        //********************************************************************************

        public FtpUpdate(string rootPath, System.Windows.Forms.Form frmMain, bool irsUpd)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //
            irsUdate = irsUpd;
            // Without the icon file the default form icon is kept.
            if (System.IO.File.Exists(rootPath + "\\QUAMERA1.ico"))
            {
                // The icon is loaded from rootPath joined with a backslash, so rootPath is
                // expected without a trailing separator.
                this.Icon = new System.Drawing.Icon(rootPath + "\\QUAMERA1.ico");
            }
            // Overrides any colours from the designer so the form and both panels follow the
            // system control colour.
            this.BackColor = System.Drawing.SystemColors.Control;
            pntmain.BackColor = System.Drawing.SystemColors.Control;
            pnlButtons.BackColor = System.Drawing.SystemColors.Control;
            //
            build_dt();
            //
            dgvUpdates.DataSource = dtUpdates;
            // Replaces the tan background set in InitializeComponent.
            dgvUpdates.BackgroundColor = System.Drawing.Color.White;
            dgvUpdates.ColumnHeadersVisible = true;
            dgvUpdates.RowHeadersVisible = false;
            // The empty sizer labels carry the design sizes (250x22 and 75 wide). Copying them
            // after the designer's font scaling keeps columns and rows in step with the form's
            // scaling.
            dgvUpdates.Columns[0].Width = col250w22sizer.Width;
            dgvUpdates.Columns[1].Width = col75sizer.Width;
            dgvUpdates.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Selection colours match the normal cell colours, so a clicked cell shows no visible
            // highlight.
            dgvUpdates.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            dgvUpdates.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            dgvUpdates.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // With programmatic sorting, clicking a header cannot reorder rows, which matters
            // because every handler addresses rows by fixed index.
            dgvUpdates.Columns[0].SortMode = DataGridViewColumnSortMode.Programmatic;
            dgvUpdates.Columns[1].SortMode = DataGridViewColumnSortMode.Programmatic;
            dgvUpdates.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.Gainsboro;
            dgvUpdates.BorderStyle = BorderStyle.FixedSingle;
            // The grid has three rows here, one per DataTable row, since the DataSource was bound
            // just above.
            for (int i = 0; i < dgvUpdates.Rows.Count; i++)
            {
                dgvUpdates.Rows[i].Height = col250w22sizer.Height;
            }
            //
            bBoldFirtRow = false;
            // Stays disabled until a size setter or Load enables it.
            btnUpdate.Enabled = false;
            // Stored for Load, which positions this dialog relative to it.
            this._frmMain = frmMain;
            //

        }

        #endregion constructors

        #region Delegates/Accessors
        /// <summary>
        /// Write-only; Load later reads the label text back to decide whether the grid stays
        /// visible.
        /// </summary>
        public String ProcessMsg
        {
            set
            {
                lblProcessMsg.Text = value;
                // Forces an immediate repaint so the message appears while the host keeps the UI
                // thread busy.
                this.Update();
            }
        }
        /// <summary>
        /// Must be set before Show, because only Load reads it.
        /// </summary>
        public bool TrainingIstalled
        {
            get { return bTrainInstalled; }
            set { bTrainInstalled = value; }
        }
        /// <summary>
        /// Drives row 0; the host is expected to pass the download size in bytes.
        /// </summary>
        public long IntFileSize
        {
            set
            {
                if (value > 0)
                {
                    // Size is shown in decimal megabytes with two places, e.g. 12,345,678 bytes
                    // gives "Interest Rates [12.35MB]". A positive size also pre-checks the row.
                    // Zero only clears the row's highlight flag; negative values change nothing.
                    dtUpdates.Rows[this.intUpdRow][0] = "Interest Rates [" + System.Convert.ToString(System.Math.Round(value / 1000000.00, 2)) + "MB]";
                    dtUpdates.Rows[intUpdRow][1] = true;
                    // Reassigns the same table so the grid picks up the new text and tick.
                    dgvUpdates.DataSource = dtUpdates;
                    bBoldFirtRow = true;
                    // The licence is read when the size is set, so ValidLic must be assigned
                    // before any file size. Otherwise the expired-licence message is never shown,
                    // though Load still disables Process.
                    if (_bValidLic)
                        btnUpdate.Enabled = true;
                    else
                    {
                        btnUpdate.Enabled = false;
                        lblExpiredLic.Visible = true;
                        lblselMsg.Visible = false;
                    }
                }
                else if (value == 0)
                {
                    // Only the flag is cleared; any text or tick from an earlier positive size
                    // stays in the table.
                    dgvUpdates.DataSource = dtUpdates;
                    bBoldFirtRow = false;
                }
            }
        }
        //
        public long UpdFileSize
        {
            // Drives row 1 when that row holds system updates.
            set
            {
                if (value > 0)
                {
                    // Only valid when the dialog was built with irsUpd false; otherwise sysUpdRow
                    // is -1.
                    dtUpdates.Rows[this.sysUpdRow][0] = "System Updates [" + System.Convert.ToString(System.Math.Round(value / 1000000.00, 2)) + "MB]";
                    // The pre-tick is later undone in Load only if the knowledge-base row is also
                    // ticked.
                    dtUpdates.Rows[sysUpdRow][1] = true;
                    dgvUpdates.DataSource = dtUpdates;
                    bBoldSecRow = true;
                    if (_bValidLic)
                        btnUpdate.Enabled = true;
                    else
                    {
                        btnUpdate.Enabled = false;
                        lblExpiredLic.Visible = true;
                        lblselMsg.Visible = false;
                    }
                }
                else if (value == 0)
                {
                    dgvUpdates.DataSource = dtUpdates;
                    bBoldSecRow = false;
                }
            }
        }
        //
        public long UpdSdFileSize
        {
            set
            {
                // Unlike the other setters, this one checks the index, so it does nothing when the
                // dialog was built for system updates.
                if (value > 0 && sdUpdRow != -1)
                {
                    dtUpdates.Rows[this.sdUpdRow][0] = "System Data Updates [" + System.Convert.ToString(System.Math.Round(value / 1000000.00, 2)) + "MB]";
                    dtUpdates.Rows[sdUpdRow][1] = true;
                    dgvUpdates.DataSource = dtUpdates;
                    // Shares bBoldSecRow with the system-updates row, since both occupy row 1.
                    bBoldSecRow = true;
                    if (_bValidLic)
                        btnUpdate.Enabled = true;
                    else
                    {
                        btnUpdate.Enabled = false;
                        lblExpiredLic.Visible = true;
                        lblselMsg.Visible = false;
                    }
                }
                else if (value == 0 && sdUpdRow != -1)
                {
                    dgvUpdates.DataSource = dtUpdates;
                    bBoldSecRow = false;
                }
            }
        }
        //
        public long HldFileSize
        {
            // Drives row 2. If training is not installed, Load still unticks and hides this row.
            set
            {
                if (value > 0)
                {
                    dtUpdates.Rows[this.helpUpdRow][0] = "Knowledge Base Updates [" + System.Convert.ToString(System.Math.Round(value / 1000000.00, 2)) + "MB]";
                    dtUpdates.Rows[helpUpdRow][1] = true;
                    dgvUpdates.DataSource = dtUpdates;
                    bBoldThrdRow = true;
                    if (_bValidLic)
                        btnUpdate.Enabled = true;
                    else
                    {
                        btnUpdate.Enabled = false;
                        lblExpiredLic.Visible = true;
                        lblselMsg.Visible = false;
                    }
                }
                else if (value == 0)
                {
                    dgvUpdates.DataSource = dtUpdates;
                    bBoldThrdRow = false;
                }
            }
        }
        /// <summary>
        /// Two-way link to the reminder checkbox; setting it before Show presets the box.
        /// </summary>
        public bool AutoChecking
        {
            // The host can read this after the dialog closes to keep the reminder preference.
            get { return chkReminder.Checked; }
            set { chkReminder.Checked = value; }
        }
        /// <summary>
        /// Write-only; it is read by every size setter, CellClick and Load.
        /// </summary>
        public bool ValidLic
        {
            set
            {
                _bValidLic = value;
            }
        }
        #endregion NewDelegates/Accessors

        #region Functions

        //
        private void build_dt()
        {
            // Needs irsUdate already set, which is why the constructor assigns it before calling
            // here. Row 0 is always interest rates and row 2 is always knowledge base. Row 1 is
            // system data when irsUdate is true, otherwise system updates, and the unused index is
            // -1.
            dtUpdates = new System.Data.DataTable();
            // The leading spaces belong to the column names and appear in the headers; all other
            // code reaches columns by index.
            dtUpdates.Columns.Add("     Description", System.Type.GetType("System.String"));
            dtUpdates.Columns.Add(" Select", System.Type.GetType("System.Boolean"));
            // Every row starts unticked with a 'No update available' text, which stays unless a
            // positive size replaces it.
            dtUpdates.Rows.Add(new object[] { "Interest Rates: No update available", false });
            this.intUpdRow = 0;
            if (!irsUdate)
            {
                dtUpdates.Rows.Add(new object[] { "System Updates: No update available", false });
                sysUpdRow = 1;
                sdUpdRow = -1;
            }
            else
            {
                dtUpdates.Rows.Add(new object[] { "System Data Update: No update available", false });
                sdUpdRow = 1;
                sysUpdRow = -1;
            }
            // Row 2 is knowledge base in both layouts, which lets Load hide it by the fixed index
            // 2.
            dtUpdates.Rows.Add(new object[] { "Knowledge Base: No update available", false });
            this.helpUpdRow = 2;
        }
        #endregion
        #region Events
        //-------------------------------------------------------
        // Checkbox handlers
        //-------------------------------------------------------
        private void dgvUpdates_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // The grid is read-only, so ticking is done here by flipping the bound column. Only
            // rows that have an update toggle.
            if (bBoldFirtRow == true && e.RowIndex == this.intUpdRow)
            {
                // Header clicks arrive with RowIndex -1, so they match no row and only rerun the
                // enable test below.
                if ((bool)dtUpdates.Rows[intUpdRow][1])
                    dtUpdates.Rows[intUpdRow][1] = false;
                else
                    dtUpdates.Rows[intUpdRow][1] = true;
            }
            // Only one of this block and the system-data block can match, because build_dt sets
            // one of the two indices to -1.
            if (bBoldSecRow == true && sysUpdRow != -1 && e.RowIndex == this.sysUpdRow)
            {
                if ((bool)dtUpdates.Rows[sysUpdRow][1])
                    dtUpdates.Rows[sysUpdRow][1] = false;
                else
                    dtUpdates.Rows[sysUpdRow][1] = true;
            }
            if (bBoldThrdRow == true && e.RowIndex == this.helpUpdRow)
            {
                if ((bool)dtUpdates.Rows[helpUpdRow][1])
                    dtUpdates.Rows[helpUpdRow][1] = false;
                else
                    dtUpdates.Rows[helpUpdRow][1] = true;
            }
            // Uses the same bBoldSecRow flag as the system-updates block, since that flag belongs
            // to row 1 whichever category it holds.
            if (bBoldSecRow == true && sdUpdRow != -1 && e.RowIndex == this.sdUpdRow)
            {
                if ((bool)dtUpdates.Rows[sdUpdRow][1])
                    dtUpdates.Rows[sdUpdRow][1] = false;
                else
                    dtUpdates.Rows[sdUpdRow][1] = true;
            }
            // Process is enabled while any row is checked. When sysUpdRow is -1 the system-data
            // row is tested instead.
            if ((bool)dtUpdates.Rows[intUpdRow][1] ||
                ((sysUpdRow != -1 ? ((bool)dtUpdates.Rows[sysUpdRow][1]) : ((bool)dtUpdates.Rows[sdUpdRow][1])))
                || (bool)dtUpdates.Rows[helpUpdRow][1])
                btnUpdate.Enabled = true;
            else
                btnUpdate.Enabled = false;
            // Rebinding makes the grid show the toggled value.
            dgvUpdates.DataSource = dtUpdates;
            // Applied after the rebind so a clicked tick never re-enables Process without a valid
            // licence.
            if (_bValidLic == false)
                btnUpdate.Enabled = false;
        }

        /// <summary>
        /// Closes without raising process, so the host gets no selections.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Performs form-level initialization
        /// </summary>
        private void FtpUpdate_Load(object sender, System.EventArgs e)
        {
            // Centres over the main form, e.g. main Top 100 and Height 600 with a 300-high dialog
            // gives 100 + 300 - 150 = 250.
            this.Top = this._frmMain.Top + (this._frmMain.Height / 2) - (this.Height / 2);
            // Horizontal centring uses the same half-width arithmetic as the vertical line above.
            this.Left = this._frmMain.Left + (this._frmMain.Width / 2) - (this.Width / 2);
            // Rows are bolded by fixed index, which relies on the layout from build_dt.
            if (bBoldFirtRow)
            {
                // Each bold row gets its own style with a bold copy of the grid font; only column
                // 0 is bolded.
                DataGridViewCellStyle bold_fnt = new DataGridViewCellStyle();
                bold_fnt.Font = new Font(dgvUpdates.Font, FontStyle.Bold);
                dgvUpdates.Rows[0].Cells[0].Style = bold_fnt;
                // Clearing the local only drops this reference; the cell keeps the assigned style.
                bold_fnt = null;
            }
            if (bBoldSecRow)
            {
                DataGridViewCellStyle bold_fnt = new DataGridViewCellStyle();
                bold_fnt.Font = new Font(dgvUpdates.Font, FontStyle.Bold);
                dgvUpdates.Rows[1].Cells[0].Style = bold_fnt;
                bold_fnt = null;
            }
            if (bBoldThrdRow)
            {
                DataGridViewCellStyle bold_fnt = new DataGridViewCellStyle();
                bold_fnt.Font = new Font(dgvUpdates.Font, FontStyle.Bold);
                dgvUpdates.Rows[2].Cells[0].Style = bold_fnt;
                bold_fnt = null;
            }
            // With nothing to download, the grid stays visible only if the host's message contains
            // "Connection Successful". Otherwise the message turns red and the grid is hidden, so
            // ProcessMsg must be set before Show.
            if (!(bBoldFirtRow || bBoldSecRow || bBoldThrdRow))
            {
                // Only reached when no size setter got a positive value.
                lblProcessMsg.ForeColor = ((lblProcessMsg.Text.Contains("Connection Successful")) ? Color.Black : Color.Red);
                this.lblselMsg.Visible = false;
                this.dgvUpdates.Visible = ((lblProcessMsg.Text.Contains("Connection Successful")) ? true : false);
                this.btnUpdate.Enabled = false;
            }
            else
                this.btnUpdate.Enabled = true;
            //
            if (bTrainInstalled == false)
            {
                // TrainingIstalled must be set before the form loads. Without training the
                // knowledge-base row is hidden, unchecked, and the grid shrinks by one row height
                // less one pixel (22 - 1 = 21 at design size).
                dgvUpdates.Rows[2].Visible = false;
                // Clears any tick from HldFileSize, so process receives false for knowledge base.
                dtUpdates.Rows[2][1] = false;
                dgvUpdates.Height -= col250w22sizer.Height - 1;
            }
            else
            {
                // When row 1 and knowledge base both arrive checked, only row 1 stays checked at
                // load; the user can still tick knowledge base afterwards.
                if ((bool)dtUpdates.Rows[2][1] && (bool)dtUpdates.Rows[1][1])
                    dtUpdates.Rows[2][1] = false;
            }
            // Rebinds so the grid shows the ticks changed above.
            dgvUpdates.DataSource = dtUpdates;
            // Applied last so an invalid licence overrides every enable decision above.
            if (_bValidLic == false)
                btnUpdate.Enabled = false;
        }

        /// <summary>
        /// Call the Host app to process all the updates
        /// </summary>
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // The host handler's reply; 0 and other values differ only in whether the splash is
            // shown.
            int nRtn;
            // Process returns to the host through this event, so a handler must be attached before
            // the button can be clicked. Arguments go in the order interest, system, knowledge
            // base, system data; whichever of the system or system-data rows was not built is
            // passed as false.
            nRtn = process((bool)dtUpdates.Rows[intUpdRow][1],
                ((sysUpdRow != -1) ? ((bool)dtUpdates.Rows[sysUpdRow][1]) : false),
                (bool)dtUpdates.Rows[helpUpdRow][1],
                ((sdUpdRow != -1) ? ((bool)dtUpdates.Rows[sdUpdRow][1]) : false));
            // Every path through this branch and the else closes the dialog.
            if (nRtn != 0)
            {
                if (nRtn == 99)
                {
                    int workingAreaX = 0;
                    int workingAreaY = 0;
                    int screenWidth = 0;
                    int screenHight = 0;
                    // The splash is placed in the primary screen's working area. If no screen
                    // reports Primary, zeros are passed.
                    Screen[] allScreens = Screen.AllScreens;
                    // GetUpperBound(0) is the last index, so every screen is checked until the
                    // first primary one is found.
                    for (int i = 0; i <= allScreens.GetUpperBound(0); ++i)
                    {
                        if (allScreens[i].Primary)
                        {
                            workingAreaX = allScreens[i].WorkingArea.Left;
                            workingAreaY = allScreens[i].WorkingArea.Top;
                            screenWidth = allScreens[i].WorkingArea.Width;
                            screenHight = allScreens[i].WorkingArea.Height;
                            break;
                        }
                    }
                    // Arguments go top, left, height, width.
                    InterestNet.IRSSplashFrm frmSpash = new InterestNet.IRSSplashFrm(workingAreaY, workingAreaX, screenHight, screenWidth, true);
                    // ShowDialog blocks, so the dialog closes only after the splash is dismissed.
                    frmSpash.ShowDialog();
                }
                this.Close();
            }
            else
                this.Close();

        }

        /// <summary>
        /// When called from a thread other than the UI thread, only the components are disposed and
        /// the form's own disposal is skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // Frees the designer container; the controls themselves are disposed by
                    // base.Dispose.
                    components.Dispose();
                }
            }
            //-------------------------------------------------
            // This is a work around for 'properly' disposing 
            // of the form when another thread has access to it
            //-------------------------------------------------
            if (this.InvokeRequired)
                return;
            //
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The constructor and Load then override the grid background, selection
        /// colours, column widths, row heights and grid height.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            this.pntmain = new System.Windows.Forms.Panel();
            this.lblExpiredLic = new System.Windows.Forms.Label();
            this.chkReminder = new System.Windows.Forms.CheckBox();
            this.lblProcessMsg = new System.Windows.Forms.Label();
            this.lblselMsg = new System.Windows.Forms.Label();
            this.dgvUpdates = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.col75sizer = new System.Windows.Forms.Label();
            this.col250w22sizer = new System.Windows.Forms.Label();
            this.pntmain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUpdates)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pntmain
            // 
            this.pntmain.Controls.Add(this.lblExpiredLic);
            this.pntmain.Controls.Add(this.chkReminder);
            this.pntmain.Controls.Add(this.lblProcessMsg);
            this.pntmain.Controls.Add(this.lblselMsg);
            this.pntmain.Controls.Add(this.dgvUpdates);
            this.pntmain.Controls.Add(this.pnlButtons);
            this.pntmain.Controls.Add(this.col75sizer);
            this.pntmain.Controls.Add(this.col250w22sizer);
            this.pntmain.Location = new System.Drawing.Point(5, 5);
            this.pntmain.Name = "pntmain";
            this.pntmain.Size = new System.Drawing.Size(354, 278);
            this.pntmain.TabIndex = 0;
            // 
            // lblExpiredLic
            // 
            this.lblExpiredLic.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExpiredLic.ForeColor = System.Drawing.Color.Red;
            this.lblExpiredLic.Location = new System.Drawing.Point(17, 120);
            this.lblExpiredLic.Name = "lblExpiredLic";
            this.lblExpiredLic.Size = new System.Drawing.Size(316, 63);
            this.lblExpiredLic.TabIndex = 5;
            this.lblExpiredLic.Text = "The update(s) listed above are available,\r\nhowever they may not be downloaded sin" +
    "ce\r\nthis system\'s license has expired.  Contact QUAMERA \r\nto renew the license.";
            this.lblExpiredLic.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblExpiredLic.Visible = false;
            // 
            // chkReminder
            // 
            this.chkReminder.AutoSize = true;
            this.chkReminder.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkReminder.Location = new System.Drawing.Point(48, 190);
            this.chkReminder.Name = "chkReminder";
            this.chkReminder.Size = new System.Drawing.Size(240, 18);
            this.chkReminder.TabIndex = 4;
            this.chkReminder.Text = "Remind me about future updates";
            this.chkReminder.UseVisualStyleBackColor = true;
            // 
            // lblProcessMsg
            // 
            this.lblProcessMsg.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProcessMsg.Location = new System.Drawing.Point(19, 156);
            this.lblProcessMsg.Name = "lblProcessMsg";
            this.lblProcessMsg.Size = new System.Drawing.Size(312, 22);
            this.lblProcessMsg.TabIndex = 3;
            this.lblProcessMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblselMsg
            // 
            this.lblselMsg.AutoSize = true;
            this.lblselMsg.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblselMsg.Location = new System.Drawing.Point(16, 118);
            this.lblselMsg.Name = "lblselMsg";
            this.lblselMsg.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblselMsg.Size = new System.Drawing.Size(315, 28);
            this.lblselMsg.TabIndex = 2;
            this.lblselMsg.Text = "Select the updates you wish to install and click\r\nthe Process button.";
            this.lblselMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dgvUpdates
            // 
            this.dgvUpdates.AllowUserToAddRows = false;
            this.dgvUpdates.AllowUserToDeleteRows = false;
            this.dgvUpdates.AllowUserToResizeColumns = false;
            this.dgvUpdates.AllowUserToResizeRows = false;
            this.dgvUpdates.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(202)))), ((int)(((byte)(163)))));
            this.dgvUpdates.CausesValidation = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(202)))), ((int)(((byte)(163)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvUpdates.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvUpdates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvUpdates.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgvUpdates.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvUpdates.EnableHeadersVisualStyles = false;
            this.dgvUpdates.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(202)))), ((int)(((byte)(163)))));
            this.dgvUpdates.Location = new System.Drawing.Point(13, 15);
            this.dgvUpdates.Name = "dgvUpdates";
            this.dgvUpdates.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvUpdates.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvUpdates.RowHeadersVisible = false;
            this.dgvUpdates.Size = new System.Drawing.Size(328, 92);
            this.dgvUpdates.TabIndex = 1;
            this.dgvUpdates.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvUpdates_CellClick);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Controls.Add(this.btnUpdate);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 225);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(354, 53);
            this.pnlButtons.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(217, 14);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(114, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.Location = new System.Drawing.Point(19, 14);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(114, 25);
            this.btnUpdate.TabIndex = 0;
            this.btnUpdate.Text = "Process";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // col75sizer
            // 
            this.col75sizer.Location = new System.Drawing.Point(82, 28);
            this.col75sizer.Name = "col75sizer";
            this.col75sizer.Size = new System.Drawing.Size(75, 22);
            this.col75sizer.TabIndex = 7;
            // 
            // col250w22sizer
            // 
            this.col250w22sizer.Location = new System.Drawing.Point(38, 71);
            this.col250w22sizer.Name = "col250w22sizer";
            this.col250w22sizer.Size = new System.Drawing.Size(250, 22);
            this.col250w22sizer.TabIndex = 6;
            // 
            // FtpUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(356, 283);
            this.Controls.Add(this.pntmain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FtpUpdate";
            this.Text = "Update InterestNet";
            this.Load += new System.EventHandler(this.FtpUpdate_Load);
            this.pntmain.ResumeLayout(false);
            this.pntmain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUpdates)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
