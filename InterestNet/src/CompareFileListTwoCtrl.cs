/*
 * Lists the loadable DMI-type files in a folder in a spreadsheet grid so the user can pick the
 * second file of a comparison. LoadControl rebuilds the list through LoadSpreadFormFilePath, which
 * opens each matching file and fills _filesData and _fileslist in the same order as the grid rows.
 * It then sizes the columns from hidden designer labels and raises clearAll. When the base
 * LoadModuleControl leaves PasswordOk true, the chosen row's file name goes into the comments box,
 * setUnlinkedTwo is raised and that row's data becomes SelectedFileData.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using TypedDataSets;

namespace InterestNet
{
    public partial class CompareFileListTwoCtrl : ImportFileListCtrl
    {
        /// <summary>
        /// Set from the chosen row in LoadModuleControl or ReLoadModuleControl, or directly through
        /// SelectedFileData.
        /// </summary>
        private FileDataAndID _selectedFileData;
        private String _listOneFileName;
        /// <summary>
        /// Set only by the ListOneFileName setter; LoadControl clears it after loading, so the skip
        /// applies to one load only.
        /// </summary>
        private bool _loadFromOne;

        public delegate void ClearAllDlgt();

        /// <summary>
        /// Raised at the end of every LoadSpreadFormFilePath, after the grid has been rebuilt.
        /// </summary>
        public event ClearAllDlgt clearAll;

        public delegate void SetUnlinkedTwoDlgt();

        /// <summary>
        /// Raised once a row passes the password check, just before _selectedFileData is switched
        /// to that row.
        /// </summary>
        public event SetUnlinkedTwoDlgt setUnlinkedTwo;

        public CompareFileListTwoCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CurrentRow property
        /// </summary>
        public new int CurrentRow { get; set; }

        /// <summary>
        /// CurrentSearchPath property
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String CurrentSearchPath
        {
            get { return (_searchPath.ToString()); }
            set { _searchPath = value; }
        }

        /// <summary>
        /// SelectedFileName property
        /// </summary>
        public new String SelectedFileName
        {
            // Returns the comments box text, which the load methods fill with the chosen row's
            // file name without its extension.
            get { return (txtFileComments.Text); }
        }

        /// <summary>
        /// SelectedFileData property
        /// </summary>
        public FileDataAndID SelectedFileData
        {
            get { return _selectedFileData; }
            set { _selectedFileData = value; }
        }

        public String ListOneFileName
        {
            get { return (_listOneFileName); }
            // Setting this arms the skip for the next load.
            set
            {
                _listOneFileName = value;
                _loadFromOne = true;
            }
        }

        /// <summary>
        /// A new table is created so rows from earlier loads do not accumulate. After loading,
        /// column 1 is repainted white and the grid's own selection is turned off, leaving
        /// sprFiles_CellClick's highlighting as the only visible selection.
        /// </summary>
        public override void LoadControl()
        {
            _fileslist = new ImportExportData.FileListDataTable();
            LoadSpreadFormFilePath(_searchPath.ToString());
            _loadFromOne = false;
            //remove selection stripes and re-color the cells
            sprFiles_Sheet1.ClearSelection();
            for (int index = (0); index < sprFiles_Sheet1.Rows.Count; index++)
            {
                sprFiles_Sheet1.Cells[index, 1].BackColor = Color.White;
            }
            sprFiles_Sheet1.SelectionStyle = SelectionStyles.SelectionNone;
        }

        protected override void LoadSpreadFormFilePath(String searchPath)
        {
            txtFilePath.Text = searchPath;
            _filesData.Clear();
            _fileslist.Clear();            
            _files = Directory.GetFiles(searchPath + @"\", "*.DMI?");
            if (_files.Count() > 0)
            {
                foreach (string fileName in _files)
                {
                    // ListOneFileName is the full path of list one's file, so only the file with
                    // that same path is skipped.
                    if (_loadFromOne && String.Equals(fileName, _listOneFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    string ext = System.IO.Path.GetExtension(fileName);
                    // For example, ".DMI" has length 4 and passes without the test. A
                    // five-character extension passes only if it contains DMI in any letter case.
                    if (ext.Length > 4 && !(ext.ToUpper().Contains("DMI")))
                    {
                        continue;
                    }                    
                    if (File.Exists(fileName))
                    {
                        using (OpenDMIFileForImport sourceFileOpener = new OpenDMIFileForImport(_IC, fileName))
                        {
                            FileDataAndID returnedFileData = sourceFileOpener.ProcessOpen();
                            // Files that return no data or no module rows are left out of both
                            // collections, so the collections stay aligned by index.
                            if (returnedFileData != null && returnedFileData.module != null && returnedFileData.module.Module.Count() > 0)
                            {
                                _filesData.Add(returnedFileData);
                                ImportExportData.FileListRow row = _fileslist.NewFileListRow();
                                row.Identifier = returnedFileData.fileID;
                                string tmp = System.IO.Path.GetFileName(fileName);
                                // Drops the last four characters: "abc.DMI" becomes "abc", but
                                // "abc.DMIX" becomes "abc.".
                                row.FileName = tmp.Substring(0, tmp.Length - 4);
                                // Each of these fields comes from the first row of the file's
                                // FileInfo table.
                                row.Name = (String)(returnedFileData.genaral.FileInfo.Select("")[0]["FileName"]);
                                row.UserName = (String)(returnedFileData.genaral.FileInfo.Select("")[0]["UserName"]);
                                row.FileDate = DataUtil.IntDateToDateTime((int)returnedFileData.genaral.FileInfo.Select("")[0]["CreationDT"]);
                                row.ModuleCount = returnedFileData.module.Module.Count;
                                row.UserComments = (String)(returnedFileData.genaral.FileInfo.Select("")[0]["UserComments"]);
                                row.FilerReleaseVer = DataUtil.FIN48ConvertRelease(returnedFileData.genaral.FileInfo.Select("")[0]["nRelease"].ToString());
                                _fileslist.AddFileListRow(row);
                            }
                        }
                    }
                }
                // Marks the added rows as unchanged before the table is bound to the grid.
                _fileslist.AcceptChanges();
            }
            // The table is bound even when no file matched, so an empty folder shows an empty
            // grid.
            sprFiles.DataSource = _fileslist;
            //keep track of column widths made necessary by size of column header text
            //other columns must be made to match these sizes
            sprFiles_Sheet1.Columns[0].Visible = false;
            // Widths are copied from hidden labels laid out in the designer: 400 for column 1, 100
            // for column 3, and 50 for columns 4 and 5. Columns 0, 2 and 6 are hidden.
            sprFiles_Sheet1.Columns[1].Width = (float)col400h20sizer.Width;
            sprFiles_Sheet1.Columns[2].Width = 0f;
            sprFiles_Sheet1.Columns[2].Visible = false;
            sprFiles_Sheet1.Columns[3].Width = (float)col100sizer.Width;
            sprFiles_Sheet1.Columns[4].Width = (float)col50sizer.Width;
            sprFiles_Sheet1.Columns[5].Width = (float)col50sizer.Width;
            sprFiles_Sheet1.Columns[6].Width = 0f;
            sprFiles_Sheet1.Columns[6].Visible = false;
            sprFiles_Sheet1.ColumnHeader.Rows[0].Height = (float)col400h20sizer.Height;
            foreach (Row r in sprFiles_Sheet1.Rows)
            {
                r.Height = (float)col400h20sizer.Height;
            }
            // Every column from index 3 onward is then hidden, so column 1 is the only visible
            // column despite the widths set above.
            for (int index = 3; index < sprFiles_Sheet1.ColumnCount; index++)
            {
                sprFiles_Sheet1.Columns[index].Visible = false;
            }
            txtFileComments.Text = "";
            clearAll();
        }

        protected override void LoadModuleControl(ref int row)
        {
            // Recorded before the base call, so CurrentRow holds the row even when the password
            // check fails.
            CurrentRow = row;
            base.LoadModuleControl(ref row);
            // Read after base.LoadModuleControl. When it is false, the comments box, the event and
            // the selected data keep their earlier state.
            if (!PasswordOk)
            {
                return;
            }
            txtFileComments.Text = _fileslist[row].FileName;
            setUnlinkedTwo();
            // The row index is used on both _filesData and _fileslist, which depends on their
            // having been filled in step.
            _selectedFileData = _filesData[row];
        }

        /// <summary>
        /// Public entry for callers that already have a row index. It works like LoadModuleControl
        /// but leaves CurrentRow unchanged.
        /// </summary>
        public void ReLoadModuleControl(int row)
        {
            base.LoadModuleControl(ref row);
            if (!PasswordOk)
            {
                return;
            }
            txtFileComments.Text = _fileslist[row].FileName;
            setUnlinkedTwo();
            _selectedFileData = _filesData[row];
        }

        /// <summary>
        /// Left empty so that entering a cell does nothing; selection is handled in
        /// sprFiles_CellClick.
        /// </summary>
        protected override void sprFiles_EnterCell(object sender, FarPoint.Win.Spread.EnterCellEventArgs e)
        {
        }

        protected override void sprFiles_CellClick(object sender, CellClickEventArgs e)
        {
            // Marks the second control as the active one. Every cell of the clicked row is then
            // painted light blue (175, 215, 255) and all other cells white before the base click
            // handler runs.
            this.CompFileControl = CompFileCtrl.Two;
            sprFiles_Sheet1.SetActiveCell(e.Row, 0);
            for (int index = (0); index < sprFiles_Sheet1.Rows.Count; index++)
            {
                for (int index1 = 0; index1 < sprFiles_Sheet1.ColumnCount; index1++)
                {
                    if (index == e.Row)
                    {
                        sprFiles_Sheet1.Cells[index, index1].BackColor = Color.FromArgb(175, 215, 255);
                    }
                    else
                    {
                        sprFiles_Sheet1.Cells[index, index1].BackColor = Color.White;
                    }
                }
            }
            sprFiles.Update();
            base.sprFiles_CellClick(sender, e);

        }

        protected override void btnBrowse_Click(object sender, EventArgs e)
        {
            if (_searchPath.ToString() == "")
            {
                // With an empty search path, browsing starts in the folder of the current data
                // file.
                _searchPath = System.IO.Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
            }
            base.btnBrowse_Click(sender, e);
        }

    }
}
