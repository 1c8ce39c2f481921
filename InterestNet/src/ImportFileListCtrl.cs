/*
 * Lists the .DMI files in a folder in a spread grid and, when a row is clicked, turns that file's
 * modules into a selection table that it hands out through the SelectFile event. LoadControl
 * starts from the folder of the open data file, and LoadSpreadFormFilePath parses each file
 * through OpenDMIFileForImport. It keeps two index-aligned lists: the parsed FileDataAndID objects
 * in _filesData and the grid rows in _fileslist. sprFiles_CellClick and SetSelectedFile both lead
 * to LoadModuleControl, which prompts for a password when needed and then raises SelectFile. IC
 * must be set before LoadControl, and SelectFile and Close need subscribers before rows are
 * clicked or cancel is pressed, because both delegates are invoked directly.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using FarPoint.Win;

using TypedDataSets;
using IxdaRix;

using DMICustomMessageBox;


using InterestNetSingleton;

using DataVdb;

namespace InterestNet
    {
    public partial class ImportFileListCtrl : UserControl
        {
        #region Property and Variable Declarations

        #region Variable Declarations
        /// <summary>
        /// Column indexes into the grid bound to FileListDataTable, in the table's column order:
        /// identifier, file name, name, user, creation date, module count, user comments, release.
        /// They must change if that column order changes.
        /// </summary>
        protected const int _id = 0;
        protected const int _fn = 1;
        protected const int _n = 2;
        protected const int _un = 3;
        protected const int _cd = 4;
        protected const int _mc = 5;
        protected const int _uc = 6;
        protected const int _rl = 7;

        /// <summary>
        /// Starts true. LoadModuleControl sets it false before showing a password dialog and reads
        /// it again once the dialog closes, so it stays false unless the PasswordOk setter is
        /// called while the dialog is open.
        /// </summary>
        private bool _passwordOk = true;

        public delegate void CloseDlgt(object sender);

        private CloseDlgt _close;

        /// <summary>
        /// Raised only by the cancel button, which the designer creates hidden.
        /// </summary>
        public event CloseDlgt Close
            {
            add
                {
                /* Making an addition to the event's delegate chain. */
                var d = this._close;
                CloseDlgt e;
                CloseDlgt f;
                // Lock-free update: read the chain, build the combined chain, and store it only if
                // the field still holds what was read. Otherwise retry, so two threads adding at
                // once cannot drop each other's handler.
                do
                    {
                    e = d;
                    f = (CloseDlgt)Delegate.Combine(e, value);
                    // CompareExchange returns the value it found. If that differs from e, another
                    // thread changed the field, and the loop repeats with the newer chain.
                    d = System.Threading.Interlocked.CompareExchange(ref this._close, f, e);
                    }
                while (d != e);

                }
            remove
                {
                /* Removing an addition to the event's delegate chain. */
                var d = this._close;
                CloseDlgt e;
                CloseDlgt f;
                // Same retry loop as add. Delegate.Remove returns the chain unchanged when the
                // handler is not in it.
                do
                    {
                    e = d;
                    f = (CloseDlgt)Delegate.Remove(e, value);
                    d = System.Threading.Interlocked.CompareExchange(ref this._close, f, e);
                    }
                while (d != e);

                }
            }

        public delegate void SelectFileDlgt(TypedDataSets.MultiModuleData.ModulesSelectDataTable moduleSelection);

        private SelectFileDlgt _selectFile;

        /// <summary>
        /// Carries a freshly built module table each time a row is loaded, or an empty table when a
        /// password prompt is not passed.
        /// </summary>
        public event SelectFileDlgt SelectFile
            {
            add
                {
                /* Making an addition to the event's delegate chain. */
                var d = this._selectFile;
                SelectFileDlgt e;
                SelectFileDlgt f;
                do
                    {
                    e = d;
                    f = (SelectFileDlgt)Delegate.Combine(e, value);
                    d = System.Threading.Interlocked.CompareExchange(ref this._selectFile, f, e);
                    }
                while (d != e);

                }
            remove
                {
                /* Removing an addition to the event's delegate chain. */
                var d = this._selectFile;
                SelectFileDlgt e;
                SelectFileDlgt f;
                do
                    {
                    e = d;
                    f = (SelectFileDlgt)Delegate.Remove(e, value);
                    d = System.Threading.Interlocked.CompareExchange(ref this._selectFile, f, e);
                    }
                while (d != e);

                }
            }

        protected IntNetCtrls _IC;
        protected String[] _files;
        /// <summary>
        /// Index-aligned with _fileslist: row i of the grid describes _filesData[i]. Both are
        /// filled together, and only for files that open with at least one module.
        /// </summary>
        protected List<FileDataAndID> _filesData;
        protected ImportExportData.FileListDataTable _fileslist;
        /// <summary>
        /// Held as object but always assigned a string path. Browse updates it only after the
        /// chosen folder passes the data-path check.
        /// </summary>
        protected Object _searchPath;
        private IntNetAppObj _ind;
        protected MultiModuleData.ModulesSelectDataTable moduleSelection;
        /// <summary>
        /// Null after a failed password prompt. Otherwise the file of the last row loaded.
        /// </summary>
        private FileDataAndID _selectedFile;
        private String _selectedFileRelease;

        /// <summary>
        /// In the shown code it only changes the header text in LoadControl.
        /// </summary>
        private bool _oldNetting;
        #endregion
        #region Properties
        public IntNetCtrls IC
            {
            set { _IC = value; }
            get { return _IC; }
            }

        public bool OldNetting
            {
            get { return _oldNetting; }
            set { _oldNetting = value; }
            }


        public FileDataAndID SelectedFile
            {
            get { return _selectedFile; }
            }
        public String SelectedFileRelease
            {
            get { return _selectedFileRelease; }
            }
        public bool PasswordOk
            {
            get { return _passwordOk; }
            set { _passwordOk = value; }
            }
        /// <summary>
        /// Handed to the password dialog opened by LoadModuleControl.
        /// </summary>
        public CompFileCtrl CompFileControl
            {
            get { return _fc; }
            set { _fc = value; }
            }
        #endregion
        #region Controls
        protected TextBox txtFilePath;
        protected Button btnBrowse;
        public FpSpread sprFiles;
        public FarPoint.Win.Spread.SheetView sprFiles_Sheet1;
        protected TextBox txtFileComments;
        #endregion
        /// <summary>
        /// The row being left when the grid last fired LeaveCell. LoadModuleControl returns the
        /// grid to this row when the password is not accepted.
        /// </summary>
        private int _lastRow;
        private object vpOffSet = 0;

        private CompFileCtrl _fc;
        #endregion
        #region .ctor
        public ImportFileListCtrl()
            {
            // Must run first, because every following line configures controls it creates.
            InitializeComponent();
            ButtonIconsizer.SetFontSize(this);

            sprFiles.InterfaceRenderer = null;
            sprFiles.FocusRenderer = new DefaultFocusIndicatorRenderer();

            sprFiles.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            sprFiles.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;

            sprFiles.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();

            sprFiles.HorizontalScrollBar.Renderer = null;
            sprFiles.VerticalScrollBar.Renderer = null;

            sprFiles_Sheet1.GrayAreaBackColor = Color.White;
            sprFiles_Sheet1.SelectionStyle = SelectionStyles.SelectionColors;
            // Automatic sizing, cell types and headings are turned off so that data binding does
            // not replace the widths and alignments set after binding in LoadSpreadFormFilePath.
            sprFiles_Sheet1.DataAutoSizeColumns = false;
            sprFiles_Sheet1.DataAutoCellTypes = false;
            sprFiles_Sheet1.DataAutoHeadings = false;
            sprFiles.TextTipPolicy = TextTipPolicy.Fixed;

            _ind = IntNetAppObj.Instance;
            _filesData = new List<FileDataAndID>();
            }

        #endregion

        public virtual void LoadControl()
            {
            if (_oldNetting) lblheader.Text = "Importing Netting Transcripts (old version)";

            // Without IC there is no current data file to take the start folder from, so loading
            // stops after the error box.
            if (_IC == null)
                {
                DMIMessageBox.Show(this, "InterestNet Controls Object is Null", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
                }

            _fileslist = new ImportExportData.FileListDataTable();

            _searchPath = null;
            // Path.GetDirectoryName returns null for a root path, in which case the user's
            // Personal (Documents) folder is used instead.
            _searchPath = Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
            if (_searchPath == null) _searchPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            LoadSpreadFormFilePath(_searchPath.ToString());
            }
        protected virtual void LoadSpreadFormFilePath(String searchPath)
            {
            txtFilePath.Text = searchPath;
            // Both lists and the shared module selection are reset before any check, so a refused
            // path or an empty folder leaves nothing from the previous folder selectable.
            _filesData.Clear();
            _fileslist.Clear();
            _IC.ImportModuleSelection.Modules = new MultiModuleData.ModulesSelectDataTable();

            // Users with feature 102 or 104 are limited to their own data folder; the chosen path
            // must be IRSDataPath or lie beneath it, ignoring case.
            if ( _ind.Features.Contains(102) || _ind.Features.Contains(104) )
                {
                if ( ! _ind.InIRSDataPath(searchPath) )
                    {
                    DMIMessageBox.Show(_IC.MainFrm, "The selected data path:" + searchPath.ToUpper() + "\n\n    does not reside in the default user data path: \n\n" + _ind.IRSDataPath.ToUpper() +
                        "    IRS users can only save data in their user data path.", "Data Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }
                }
            // The trailing wildcard can also match extensions longer than .DMI, so the loop below
            // keeps only an extension equal to .DMI, ignoring case.
            _files = Directory.GetFiles(searchPath, "*.DMI?");
            if (_files.Count() > 0)
                {
                foreach (string fileName in _files)
                    {
                    var ext = Path.GetExtension(fileName);
                    if (ext.ToUpper() == ".DMI".ToUpper())
                        {
                        // The file may be gone between listing and opening.
                        if (File.Exists(fileName))
                            {
                            using (OpenDMIFileForImport fd = new OpenDMIFileForImport(_IC, fileName))
                                {
                                fd.LoadForFileSelection = true;
                                FileDataAndID fileData = fd.ProcessOpen();

                                // Files that fail to open or contain no modules get no row. For
                                // example, with three files of which one has zero modules, grid
                                // rows 0 and 1 map to _filesData[0] and [1].
                                if (fileData != null && fileData.module != null && fileData.module.Module.Count() > 0)
                                    {
                                    _filesData.Add(fileData);
                                    ImportExportData.FileListRow row = _fileslist.NewFileListRow();
                                    row.Identifier = fileData.fileID;

                                    var filename = Path.GetFileName(fileName);
                                    // Cuts the four-character extension, which the check above
                                    // guarantees is exactly .DMI in some case: "Client.DMI"
                                    // becomes "Client". SetSelectedFile compares against this
                                    // trimmed name.
                                    row.FileName = filename.Substring(0,filename.Length - ".DMI".Length);
                                    // Every header field is read from the first FileInfo row, so a
                                    // file must carry at least one.
                                    row.Name = (String)fileData.genaral.FileInfo.Select()[0]["ClientName"];
                                    row.UserName = (String)fileData.genaral.FileInfo.Select()[0]["UserInit"];
                                    row.FileDate = DataUtil.IntDateToDateTime((int)fileData.genaral.FileInfo.Select()[0]["CreationDT"]);
                                    row.ModuleCount = fileData.module.Module.Count;
                                    row.UserComments = (String)fileData.genaral.FileInfo.Select()[0]["UserComments"];
                                    row.FilerReleaseVer = DataUtil.FIN48ConvertRelease(fileData.genaral.FileInfo.Select()[0]["nRelease"].ToString());


                                    _fileslist.AddFileListRow(row);
                                    }
                                }
                            }
                        }
                    }

                // Marks the new rows as unchanged before the table is bound to the grid.
                _fileslist.AcceptChanges();

                if (_fileslist.Count > 0)
                    {
                    sprFiles.DataSource = _fileslist;

                    sprFiles_Sheet1.Columns[_id].Visible = false;
                    // The hidden designer labels act as rulers. Because the control auto-scales by
                    // font, their sizes scale with it, and the column widths and row heights taken
                    // from them scale too.
                    sprFiles_Sheet1.Columns[_fn].Width = col300h20sizer.Width;
                    sprFiles_Sheet1.Columns[_n].Width = col300h20sizer.Width;
                    sprFiles_Sheet1.Columns[_un].Width = col75sizer.Width;
                    sprFiles_Sheet1.Columns[_un].HorizontalAlignment = CellHorizontalAlignment.Center;
                    sprFiles_Sheet1.Columns[_cd].Width = col75sizer.Width;
                    sprFiles_Sheet1.Columns[_cd].HorizontalAlignment = CellHorizontalAlignment.Center;
                    sprFiles_Sheet1.Columns[_mc].Width = col75sizer.Width;
                    sprFiles_Sheet1.Columns[_mc].HorizontalAlignment = CellHorizontalAlignment.Center;
                    // Comments are shown in txtFileComments instead. The id and release columns
                    // stay hidden but remain readable by SetSelectedFile and LoadModuleControl.
                    sprFiles_Sheet1.Columns[_uc].Width = 0;
                    sprFiles_Sheet1.Columns[_uc].Visible = false;
                    sprFiles_Sheet1.Columns[_rl].Visible = false;
                    sprFiles_Sheet1.ColumnHeader.Rows[0].Height = col300h20sizer.Height;

                    foreach (Row row in sprFiles_Sheet1.Rows)
                        {
                        row.VerticalAlignment = CellVerticalAlignment.Center;
                        row.Height = col300h20sizer.Height;
                        }
                    }
                else
                    {
                    // Reached when .DMI-like files exist but none yields a row, unlike the message
                    // below, which covers an empty listing.
                    DMIMessageBox.Show(this, "No file in current location", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                    }
                }
            else
                {
                DMIMessageBox.Show(this, "No file in current location", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }

        private void btnTransCancel_Click(object sender, EventArgs e)
            {
            _close(this);
            }

        protected virtual void sprFiles_EnterCell(object sender, EnterCellEventArgs e)
            {
            }

        /// <summary>
        /// Matches on the extension-less file name or on the identifier. A matching row is
        /// activated, loaded as if clicked (which raises SelectFile), scrolled to the top and
        /// tinted blue, and every other row is reset to white. If several rows match, each is
        /// loaded in turn, so the last one ends up active.
        /// </summary>
        public void SetSelectedFile(String FileName, int identifier)
            {
            foreach (Row row in sprFiles_Sheet1.Rows)
                {
                if (sprFiles_Sheet1.Cells[row.Index, _fn].Value.ToString() == FileName || (int)sprFiles_Sheet1.Cells[row.Index, _id].Value == identifier)
                    {
                    sprFiles_Sheet1.ActiveRowIndex = row.Index;
                    sprFiles_CellClick(sprFiles, new CellClickEventArgs(new SpreadView(sprFiles), row.Index, _fn, 0, 0, MouseButtons.Left, false, false, false));
                    sprFiles.SetViewportTopRow(0, row.Index);
                    sprFiles_Sheet1.Rows[row.Index].BackColor = Color.FromArgb(175, 215, 255);
                    }
                else
                    {
                    sprFiles_Sheet1.Rows[row.Index].BackColor = Color.White;
                    }
                }
            }

        /// <summary>
        /// row is passed by reference so that, when the password is refused, the caller sees it
        /// reset to _lastRow.
        /// </summary>
        protected virtual void LoadModuleControl(ref int row)
            {
            Console.WriteLine("Load Module Base row is " + row.ToString());
            FileDataAndID fileData = _filesData[row];

            // Prompts only when the file has a stored password and is not the data file already
            // open.
            if (fileData.genaral.FileInfo[0].PSecW.Length > 0 && fileData.filePath != _IC.CurrentDataFile.FilePath)
                {
                _passwordOk = false;
                using (PasswordProtectFileFrm pf = new PasswordProtectFileFrm(this._IC, PasswordMode.Enter, fileData.genaral.FileInfo[0].PSecW, CompFileControl))
                    {
                    pf.FileName = pf.FileName + Path.GetFileName(fileData.filePath);
                    pf.ShowDialog(_IC.MainFrm);
                    }
                if (!_passwordOk)
                    {
                    // On refusal, listeners get an empty module table, the grid returns to the row
                    // previously left, and the comments box is cleared.
                    _selectedFile = null;
                    moduleSelection = new MultiModuleData.ModulesSelectDataTable();
                    _selectFile(moduleSelection);
                    sprFiles_Sheet1.ActiveRowIndex = _lastRow;
                    row = _lastRow;
                    sprFiles_Sheet1.ClearSelection();
                    txtFileComments.Text = "";
                    return;
                    }
                }
            else
                {
                _passwordOk = true;
                }
            txtFileComments.Text = _fileslist[row].UserComments;

            _selectedFile = fileData;

            _selectedFileRelease = _fileslist[row].FilerReleaseVer;

            // Select the modules to load form the file.
            moduleSelection = new MultiModuleData.ModulesSelectDataTable();

            foreach (var m in fileData.module.Module)
                {
                // Users with feature 102 or 104 are offered only modules whose JurCD is 1, while
                // all other users are offered every module.
                if ((!(_ind.Features.Contains(102) || _ind.Features.Contains(104))) || m.JurCD == 1)
                    {
                    var newrow = moduleSelection.NewModulesSelectRow();
                    newrow.ModNo = m.ModNo;
                    newrow.ViewSel = m.ViewSel == 1 ? true : false;
                    newrow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(m.JurCD).sDesc;
                    newrow.IDNo = m.IDNo;
                    newrow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(m.TaxType).sDesc;
                    // Zero-padded year/month: TaxYear 987 with TaxMonth 3 gives "0987/03".
                    newrow.Period = m.TaxYear.ToString().PadLeft(4, '0') + "/" + m.TaxMonth.ToString().PadLeft(2, '0');
                    newrow.ModDesc = m.ModDesc;
                    // The TxnSOL flag takes precedence over the module's own status code.
                    newrow.Status = m.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(m.ModStatus).StatDesc;
                    // GattOn 1 with HotOn 0 gives "GATT ON/LCU OFF".
                    newrow.GattLcu = (m.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (m.HotOn == 1 ? "LCU ON" : "LCU OFF");
                    moduleSelection.AddModulesSelectRow(newrow);
                    }
                }
            moduleSelection.AcceptChanges();

            _selectFile(moduleSelection);
            }

        /// <summary>
        /// Applies the same data-path restriction as LoadSpreadFormFilePath before anything
        /// changes. A refused folder leaves _searchPath and the current list as they were.
        /// </summary>
        protected virtual void btnBrowse_Click(object sender, EventArgs e)
            {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = _searchPath.ToString();
            DialogResult result = fbd.ShowDialog();

            if (result == DialogResult.OK)
                {
                if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
                    {
                    if (!_ind.InIRSDataPath(fbd.SelectedPath))
                        {
                        DMIMessageBox.Show(_IC.MainFrm, "The selected data path:" + fbd.SelectedPath.ToUpper() + "\n\n    does not reside in the default user data path: \n\n" + _ind.IRSDataPath.ToUpper() +
                            "    IRS users can only save data in their user data path.", "Data Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                        }
                    }

                _searchPath = fbd.SelectedPath;
                LoadSpreadFormFilePath(fbd.SelectedPath);
                }
            }

        // let the control know the last row before we move away from this one.
        private void sprFiles_LeaveCell(object sender, LeaveCellEventArgs e)
            {
            // Rows that fit in the grid, minus one: a height of 180 with 18-pixel rows gives 10 -
            // 1 = 9. This needs at least one row to read a height from.
            int rows_per_page = Convert.ToInt32( this.sprFiles.Height / this.sprFiles_Sheet1.Rows[0].Height) - 1;
            int LCtrlRow = sprFiles.GetViewportTopRow(0);
            int EnterCellRow = sprFiles.ActiveSheet.ActiveRowIndex;
            // The active row's position within the visible page, capped at rows_per_page. With the
            // top row 4 and active row 7, this gives 3.
            int StaticRow = (EnterCellRow - LCtrlRow);
            if (StaticRow <= rows_per_page)
                vpOffSet = StaticRow;
            else
                vpOffSet = rows_per_page;
            // e.Row is the row being left, kept for LoadModuleControl to return to.
            _lastRow = e.Row;
            }


        protected virtual void sprFiles_CellClick(object sender, CellClickEventArgs e)
            {
            Console.WriteLine("Enter Cell Base row " + e.Row.ToString());
            // Highlights columns 2 and 3 (name and user) of the clicked row. Any change
            // LoadModuleControl makes to row is not used here.
            sprFiles_Sheet1.AddSelection(e.Row, _n, 1, 2);
            int row = e.Row;
            LoadModuleControl(ref row);
            }

        /// <summary>
        /// Each FileDataAndID loaded for the list is kept alive until here, so all of them are
        /// released before the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (_filesData.Count > 0)
            {
            foreach (var fileData in _filesData)
                fileData.DisposeAll();
            }
            _filesData.Clear();
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }
        }
    }
