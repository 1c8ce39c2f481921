/*
 * The Select File screen shows the current client data file in a label and the recent files in a
 * list view, and hands every file action to the host's event handlers. LoadFileList rebuilds the
 * list from GetFiles whenever the screen becomes visible, the IND property is set, or an open,
 * delete or selection finishes. The row whose path matches the handler's current path is bold and
 * selected. Edit, copy and delete first require FilePath to be set. Double-clicking a row or
 * pressing Enter selects that file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// The Select File screen: the current client data file and the recently opened ones, with
    /// buttons to open, create, edit, copy and delete a file. The screen does no file work itself;
    /// each request goes to the handler FormNav attaches (CurrentDataFileInitialization).
    /// </summary>
    public class CurrentDataFileCtrl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The string that OpenFile returns is not read here; btnOpen_Click only reloads the list
        /// after the call.
        /// </summary>
        public delegate string OpenFileDlgt(string curr);
        public delegate void FileActionDlgt(string path);
        public delegate bool DeleteFileDlgt(string path);
        public delegate DataTable GetFilesDlgt(out string curr);
        /// <summary>
        /// SelectListedFile ignores both the bool result and the processing code; it relies on the
        /// reload that follows.
        /// </summary>
        public delegate bool SelectFileDlgt(string filename, out int processingcode);

        public event OpenFileDlgt OpenFile;
        public event FileActionDlgt AddFile;
        public event FileActionDlgt EditFile;
        public event FileActionDlgt CopyFile;
        public event DeleteFileDlgt DeleteFile;
        public event GetFilesDlgt GetFiles;
        public event SelectFileDlgt SelectFile;

        /// <summary>
        /// Assigned only through FilePath, so lblCurrent always shows this value.
        /// </summary>
        private string _filePath;
        private bool _passwordCheckPassed;
        private string _itemTag;
        private InterestNetSingleton.IntNetAppObj _ind;

        public System.Windows.Forms.Label lblSizer;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblCurrentPrompt;
        private System.Windows.Forms.Label lblCurrent;
        private System.Windows.Forms.Label lblRecent;
        private System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.ColumnHeader colLocation;

        public CurrentDataFileCtrl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it scales the button images the designer
            // code has just assigned.
            ButtonIconsizer.SizeIcons(this);
            ToolTip tip = new ToolTip();
            tip.SetToolTip(btnOpen, "Open a data file");
            tip.SetToolTip(btnAdd, "Create a new data file");
            tip.SetToolTip(btnEdit, "Edit the current file's information");
            tip.SetToolTip(btnCopy, "Copy the current file");
            tip.SetToolTip(btnDelete, "Delete the current file");
        }

        #region properties
        /// <summary>Full path of the client data file loaded in this window; null or "" when none.</summary>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                // Null and "" both show "(none)", the same text the designer sets at startup.
                lblCurrent.Text = string.IsNullOrEmpty(value) ? "(none)" : value;
            }
        }

        /// <summary>False while the loaded file's password has not been entered.</summary>
        public bool PasswordCheckPassed
        {
            get { return _passwordCheckPassed; }
            set { _passwordCheckPassed = value; }
        }

        /// <summary>Name of the menu item that shows this screen.</summary>
        public string ItemTag
        {
            get { return _itemTag; }
            set { _itemTag = value; }
        }

        /// <summary>Setting the application object shows the list again from its startup data.</summary>
        public InterestNetSingleton.IntNetAppObj IND
        {
            get { return _ind; }
            set
            {
                _ind = value;
                // If GetFiles is not attached yet, LoadFileList returns and the list stays empty
                // until the screen is next shown. Attach the handlers before setting IND.
                LoadFileList();
            }
        }
        #endregion

        /// <summary>
        /// Fills the recent file list from the GetFiles handler, most recent first, and selects the
        /// current file.
        /// </summary>
        public void LoadFileList()
        {
            // With no handler the current list is left untouched rather than cleared.
            if (GetFiles == null)
            {
                return;
            }
            string curr;
            DataTable files = GetFiles(out curr);
            lvFiles.BeginUpdate();
            lvFiles.Items.Clear();
            // An empty filter keeps every row, and the rows are sorted ascending by ItemSortOrder.
            // For example, rows with orders 2, 0, 1 are listed as 0, 1, 2. The table must have
            // ItemData (full path), FileName and ItemSortOrder columns.
            foreach (DataRow row in files.Select("", "ItemSortOrder"))
            {
                string path = row["ItemData"].ToString();
                // The Location column shows only the folder part of the path; the file name comes
                // from the FileName column.
                ListViewItem item = new ListViewItem(new string[] { row["FileName"].ToString(), System.IO.Path.GetDirectoryName(path) });
                // The full path is kept in Tag so that SelectListedFile can compare it and pass it
                // on.
                item.Tag = path;
                // The comparison ignores case. curr may be null, and then no row is bolded.
                if (curr != null && string.Compare(path, curr, true) == 0)
                {
                    item.Font = new Font(lvFiles.Font, FontStyle.Bold);
                    item.Selected = true;
                }
                lvFiles.Items.Add(item);
            }
            lvFiles.EndUpdate();
        }

        #region event response methods
        private void CurrentDataFileCtrl_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                LoadFileList();
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (OpenFile != null)
            {
                OpenFile(_filePath);
                // Reloaded so the file just opened moves to its new place in the list and is shown
                // in bold.
                LoadFileList();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (AddFile != null)
            {
                // The list is not reloaded here; a new file appears the next time the screen
                // becomes visible.
                AddFile(_filePath);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!CurrentFileLoaded())
            {
                return;
            }
            if (EditFile != null)
            {
                EditFile(_filePath);
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (!CurrentFileLoaded())
            {
                return;
            }
            if (CopyFile != null)
            {
                CopyFile(_filePath);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!CurrentFileLoaded())
            {
                return;
            }
            // The list is reloaded only when the handler reports that the delete happened.
            if (DeleteFile != null && DeleteFile(_filePath))
            {
                LoadFileList();
            }
        }

        /// <summary>
        /// Makes the chosen recent file the current one. A file that fails to open is left to the
        /// SelectFile handler, which reports it and drops a missing file from the list.
        /// </summary>
        private void SelectListedFile()
        {
            if (lvFiles.SelectedItems.Count == 0 || SelectFile == null)
            {
                return;
            }
            string path = lvFiles.SelectedItems[0].Tag.ToString();
            // Picking the file that is already current (ignoring case) does nothing, so it is not
            // reopened.
            if (_filePath != null && string.Compare(path, _filePath, true) == 0)
            {
                return;
            }
            int processingCode;
            SelectFile(path, out processingCode);
            // The list is reloaded whatever the outcome, so a file the handler removed from the
            // recent list disappears at once.
            LoadFileList();
        }

        private void lvFiles_DoubleClick(object sender, EventArgs e)
        {
            SelectListedFile();
        }

        private void lvFiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SelectListedFile();
                // Marking Enter as handled stops the key from being processed further.
                e.Handled = true;
            }
        }

        private bool CurrentFileLoaded()
        {
            // A null or empty path means no file is loaded; the caller then abandons the action.
            if (string.IsNullOrEmpty(_filePath))
            {
                DMIMessageBox.Show(this, "There is no current data file.  Please either create or open an existing one.",
                    "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        #endregion

        #region designer
        private void InitializeComponent()
        {
            this.lblSizer = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblCurrentPrompt = new System.Windows.Forms.Label();
            this.lblCurrent = new System.Windows.Forms.Label();
            this.lblRecent = new System.Windows.Forms.Label();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colLocation = new System.Windows.Forms.ColumnHeader();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSizer
            // 
            this.lblSizer.Location = new System.Drawing.Point(0, 0);
            this.lblSizer.Name = "lblSizer";
            this.lblSizer.Size = new System.Drawing.Size(20, 40);
            this.lblSizer.TabIndex = 0;
            this.lblSizer.Visible = false;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnDelete);
            this.pnlTop.Controls.Add(this.btnCopy);
            this.pnlTop.Controls.Add(this.btnEdit);
            this.pnlTop.Controls.Add(this.btnAdd);
            this.pnlTop.Controls.Add(this.btnOpen);
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(623, 37);
            this.pnlTop.TabIndex = 1;
            // 
            // btnOpen
            // 
            this.btnOpen.Image = global::InterestNet.Properties.Resources.open;
            this.btnOpen.Location = new System.Drawing.Point(4, 3);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(26, 26);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::InterestNet.Properties.Resources.add;
            this.btnAdd.Location = new System.Drawing.Point(31, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(26, 26);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::InterestNet.Properties.Resources.document;
            this.btnEdit.Location = new System.Drawing.Point(58, 3);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(26, 26);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Image = global::InterestNet.Properties.Resources.copy;
            this.btnCopy.Location = new System.Drawing.Point(85, 3);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(26, 26);
            this.btnCopy.TabIndex = 4;
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::InterestNet.Properties.Resources.delete;
            this.btnDelete.Location = new System.Drawing.Point(112, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(26, 26);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(150, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(70, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Select File";
            // 
            // lblCurrentPrompt
            // 
            this.lblCurrentPrompt.AutoSize = true;
            this.lblCurrentPrompt.Location = new System.Drawing.Point(8, 48);
            this.lblCurrentPrompt.Name = "lblCurrentPrompt";
            this.lblCurrentPrompt.Size = new System.Drawing.Size(60, 13);
            this.lblCurrentPrompt.TabIndex = 2;
            this.lblCurrentPrompt.Text = "Current File";
            // 
            // lblCurrent
            // 
            this.lblCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurrent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCurrent.Location = new System.Drawing.Point(90, 45);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(523, 20);
            this.lblCurrent.TabIndex = 3;
            this.lblCurrent.Text = "(none)";
            this.lblCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRecent
            // 
            this.lblRecent.AutoSize = true;
            this.lblRecent.Location = new System.Drawing.Point(8, 78);
            this.lblRecent.Name = "lblRecent";
            this.lblRecent.Size = new System.Drawing.Size(66, 13);
            this.lblRecent.TabIndex = 4;
            this.lblRecent.Text = "Recent Files";
            // 
            // lvFiles
            // 
            this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colFileName, this.colLocation });
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new System.Drawing.Point(8, 96);
            this.lvFiles.MultiSelect = false;
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(605, 230);
            this.lvFiles.TabIndex = 5;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lvFiles.DoubleClick += new System.EventHandler(this.lvFiles_DoubleClick);
            this.lvFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFiles_KeyDown);
            // 
            // colFileName
            // 
            this.colFileName.Text = "File Name";
            this.colFileName.Width = 220;
            // 
            // colLocation
            // 
            this.colLocation.Text = "Location";
            this.colLocation.Width = 380;
            // 
            // CurrentDataFileCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.lvFiles);
            this.Controls.Add(this.lblRecent);
            this.Controls.Add(this.lblCurrent);
            this.Controls.Add(this.lblCurrentPrompt);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.lblSizer);
            this.Name = "CurrentDataFileCtrl";
            this.Size = new System.Drawing.Size(623, 338);
            this.VisibleChanged += new System.EventHandler(this.CurrentDataFileCtrl_VisibleChanged);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
