/*
 * Shows help and knowledge-base PDFs in a form with a contents tree, keyword search, See Also
 * links, zoom and page controls, in-document text search and printing. Load reads local settings,
 * resolves the help and knowledge-base data roots, may download the knowledge-base database from a
 * web path, and merges it into the help database's Docs, SeeAlso and TextSearch tables. LoadTree
 * builds the tree from that merged data. Every way of picking a document (tree click, See Also,
 * search result, RefreshSelection) sets _SelectedItem and calls ShowDoc, which resolves the file,
 * downloads missing web files and hands the path to LoadDoc to open in the page view.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;

using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using O2S.Components.PDFRender4NET;
using O2S.Components.PDFRender4NET.Printing;
using O2S.Components.PDFView4NET;
using O2S.Components.PDFView4NET.Text;

using DataVdb;
using System.Collections.ObjectModel;


namespace KB
{
    public partial class PdfViewer : System.Windows.Forms.Form
    {
        #region Properties
        /// <summary>
        /// Holds one of three things: a local data folder path, a cache path under the user's
        /// Personal folder when data comes from the web, or the marker string "NoKnowledgeBase".
        /// Many later checks compare against that marker to skip knowledge-base rows.
        /// </summary>
        string _dataRootKB = "";
        string _dataRootHelp = "";
        string _dataWebPath = "";
        /// <summary>
        /// Help database, with the knowledge-base Docs, SeeAlso and TextSearch rows merged in
        /// unless the version is Gen or no knowledge base is available. Every document lookup uses
        /// this set.
        /// </summary>
        DataSet _dsKBnHelp;
        /// <summary>
        /// Knowledge-base database, loaded only for the Prv and IRS file names and left null
        /// otherwise.
        /// </summary>
        DataSet _dsKB;
        /// <summary>
        /// Relative folder names end in a backslash because paths are built by plain concatenation;
        /// for example _dataFolder + _KBFile gives Data\KBPrv.dit.
        /// </summary>
        string _dataFolder = "Data\\";
        /// <summary>
        /// Docs key (iCode) of the document on display. ShowDoc does nothing while it is 0 or less,
        /// and a tree click on the same key is ignored.
        /// </summary>
        int _SelectedItem;
        /// <summary>
        /// Document key and 1-based page requested on the command line or through RefreshSelection.
        /// _PageNo is also kept in step with the viewer by pdfPageView_PageNumberChanged.
        /// </summary>
        int _DocIDIn, _PageNo;
        /// <summary>
        /// ClearrOldData drops its trailing backslash to name the folder it deletes.
        /// </summary>
        string _pdfRootFolder = "KBHelp\\";
        /// <summary>
        /// Third command-line argument. 7 and 5 pick the Prv and IRS database files, and any other
        /// value (including the default 0) picks Gen. Version 5 also swaps in an alternate
        /// introduction PDF in LoadDoc.
        /// </summary>
        int _nVer;
        string _HelpFile;
        string _KBFile;
        bool _dataOnWeb;
        /// <summary>
        /// Folder holding LocalSettings.dit, which stores the data path and the saved window
        /// position.
        /// </summary>
        string _localData;
        DataSet _locDataSet;
        /// <summary>
        /// Backing tables for the See Also and search-result list boxes. sDesc is shown to the
        /// user, and DocNo is the Docs key used to open the item.
        /// </summary>
        DataTable _dtSeeAlso;
        DataTable _dtSearchResults;
        /// <summary>
        /// State of the toolbar text search, shared by FindTextSearch and its key and text
        /// handlers. It records whether hits on one page are being stepped through, how many of
        /// that page's hits remain, and the page index where the next full scan starts.
        /// </summary>
        bool incrementalSearchStarted;
        int pageFoundCount;
        int searchpage;

        #endregion

        #region Constructor
        /// <summary>
        /// Arguments are read by position: document key, page number, version. Convert.ToInt32
        /// throws on non-numeric text, so bad arguments make construction fail.
        /// </summary>
        public PdfViewer(ReadOnlyCollection<string> args)
        {
            InitializeComponent();
            // The handler re-applies the small-screen size limit whenever display settings change,
            // for example after a resolution switch.
            SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            if (args != null && args.Count > 0)
            {
                _DocIDIn = Convert.ToInt32(args[0]);
                if (args.Count > 1) { _PageNo = Convert.ToInt32(args[1]); }
                // A negative page becomes 1. A page of 0 stays 0 here and is raised to 1 in
                // PdfViewer_Load.
                if (_PageNo < 0) _PageNo = 1;
                if (args.Count > 2) { _nVer = Convert.ToInt32(args[2]); }
            }

            // Example: _nVer 7 gives KBHelpPrv.dit and KBPrv.dit, 5 gives KBHelpIRS.dit and
            // KBIRS.dit, and anything else gives the Gen pair. Choosing Gen later means the
            // knowledge-base database is not loaded at all.
            _HelpFile = "KBHelp" + (_nVer == 7 ? "Prv" : (_nVer == 5 ? "IRS" : "Gen")) + ".dit";
            _KBFile = "KB" + (_nVer == 7 ? "Prv" : (_nVer == 5 ? "IRS" : "Gen")) + ".dit";
            // Rows are later deleted, added and accepted in place, so each list box is rebound to
            // this same table instance every time.
            _dtSeeAlso = new DataTable();
            _dtSeeAlso.Columns.Add("sDesc", Type.GetType("System.String"));
            _dtSeeAlso.Columns.Add("DocNo", Type.GetType("System.Int32"));
            _dtSeeAlso.AcceptChanges();

            _dtSearchResults = new DataTable();
            _dtSearchResults.Columns.Add("sDesc", Type.GetType("System.String"));
            _dtSearchResults.Columns.Add("DocNo", Type.GetType("System.Int32"));
            _dtSearchResults.AcceptChanges();

        }
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            GetScreenRes800by600();
        }

        /// <summary>
        /// Reuses the viewer that is already open. It casts Application.OpenForms[0], so the first
        /// open form must be a PdfViewer. Keys and pages below 1 become 1. The document is shown
        /// with clicked false, so the requested page is kept rather than reset to 1. Rows without a
        /// file name (tree headings) are not opened, but the window is still activated.
        /// </summary>
        public static PdfViewer RefreshSelection(int docID, int pageNo)
        {
            PdfViewer pdfViewer = (PdfViewer)Application.OpenForms[0];
            pdfViewer._DocIDIn = (docID >= 1 ? docID : 1);
            pdfViewer._PageNo = (pageNo >= 1 ? pageNo : 1);

            string nodeID = (docID >= 1 ? docID.ToString() : "1");

            DataRow dr = pdfViewer._dsKBnHelp.Tables["Docs"].Rows.Find(pdfViewer._DocIDIn);
            if (dr != null && dr["sFile"].ToString().Length > 0)
            {
                // Collapses everything below the second root node, then expands only the path to
                // the target. The tree must have at least two roots and a node keyed by the
                // document id, or the indexing throws.
                CollapseTreeSt(pdfViewer.UlTree.Nodes[1]);
                TreeNode[] tn = pdfViewer.UlTree.Nodes.Find(nodeID, true);
                ExpandTreeSt(tn[0]);
                pdfViewer.UlTree.SelectedNode = tn[0];
                pdfViewer._SelectedItem = pdfViewer._DocIDIn;
                pdfViewer.ShowDoc(false);
            }
            
            pdfViewer.Activate();
            return pdfViewer;
        }

        /// <summary>
        /// Expands the node and each of its ancestors up to the root, so the node becomes visible.
        /// </summary>
        private static void ExpandTreeSt(TreeNode n)
        {
            n.Expand();
            if (n.Parent != null)
            {
                ExpandTreeSt(n.Parent);
            }
        }
        /// <summary>
        /// Collapses every descendant of n, depth first, but leaves n itself as it is.
        /// </summary>
        private static void CollapseTreeSt(TreeNode n)
        {
            foreach (TreeNode nn in n.Nodes)
            {
                nn.Collapse();
                if (n.Nodes.Count > 0)
                {
                    CollapseTreeSt(nn);
                }
            }
        }
        #endregion
        /// <summary>
        /// The steps run in a fixed order. Local settings give the data path, which decides whether
        /// the knowledge base is local, on the web or absent. The help database is loaded next, and
        /// the knowledge base is merged in before the tree is built and the first document shown.
        /// Any load or save error shows a code and closes the form.
        /// </summary>
        private void PdfViewer_Load(object sender, EventArgs e)
        {
            _localData = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) +
                "\\MimeLix\\CommonLocalData\\IntNet";

            _dataRootHelp = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) +
                "\\MimeLix\\CommonCentralData\\HelpSystemData";

            // LocalSettings.dit is required; without it there is no data path or window position,
            // so the form closes.
            if (!File.Exists(_localData + "\\LocalSettings.dit"))
            {
                MessageBox.Show("A required file, LocalSettings.dit, is not found.  " +
                    "It must be in the same directory as the Application Executable.  Please contact support for assistance.",
                    "File Not Found");
                this.Close();
                return;
            }

            _locDataSet = new DataSet();
            int nError = KBFuncs.LoadVDBtoDS(ref _locDataSet, _localData + "\\LocalSettings.dit");

            if (nError != 0)
            {
                MessageBox.Show("An error occurred in loading the Local Settings database." +
                    "  Please contact support for assistance providing the following error code:  " +
                    nError.ToString(), "Data Error");
                this.Close();
                return;
            }

            // Only the first DataPath row is used. The marker "NoKnowledgeBase" switches to
            // help-only mode.
            _dataRootKB = _locDataSet.Tables["DataPath"].Rows[0]["DataPath"].ToString();

            if(_dataRootKB == "NoKnowledgeBase")
            {
                // In help-only mode the window title is shortened to the help caption.
                this.Text = "QUAMERA Help";
            }
            else
            {
                if (_dataRootKB.ToUpper().Contains("http://".ToUpper()))
                {
                    _dataWebPath = _dataRootKB;
                     
                    _dataRootKB = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\KBFiles";
                    _dataOnWeb = true;
                }
                else
                {
                    // CheckDirectory may prompt for a new folder. If the user picks a different
                    // one (compared trimmed and case-insensitively with the old value), it is
                    // written back so the prompt is not repeated on the next start.
                    string oldPath = _dataRootKB;
                    bool ok = CheckDirectory(ref _dataRootKB);
                    if (!ok)
                    {
                        this.Close();
                        return;
                    }
                    if (oldPath.Trim().ToUpper() != _dataRootKB.Trim().ToUpper())
                    {
                        string[] changedTables = { "DataPath" };
                        _locDataSet.Tables["DataPath"].Rows[0]["DataPath"] = _dataRootKB;
                        _locDataSet.AcceptChanges();
                        nError = KBFuncs.OverWriteTables(_localData + "\\LocalSettings.dit",
                            ref _locDataSet, changedTables);
                        if (nError != 0)
                        {
                            MessageBox.Show("An error occurred in saving the new data folder.  " +
                                "Please contact support for assistance providing the following error code:  " +
                                nError.ToString(), "Data Error");
                            this.Close();
                            return;
                        }
                    }
                }
                // The knowledge-base database is used only for the Prv and IRS variants.
                if (!_KBFile.Contains("Gen") && _dataRootKB != "NoKnowledgeBase")
                {
                    if (_dataOnWeb)
                    {
                        // CheckDates returns true when the server copy is newer. Deleting the
                        // local file forces DownLoadData, which only fetches missing files, to get
                        // the fresh copy.
                        if (CheckDates(_dataFolder + _KBFile))
                        {
                            File.Delete(_dataRootKB + "\\" + _dataFolder + _KBFile);
                        }
                        // If the download fails, the marker is set to fall back to help-only mode.
                        // Later merge and tree steps then skip the knowledge base, and _dsKB stays
                        // null.
                        if (DownLoadData(_dataFolder + _KBFile))
                        {
                            _dsKB = new DataSet();
                            nError = KBFuncs.LoadVDBtoDS(ref _dsKB, _dataRootKB + "\\" + _dataFolder + _KBFile);
 
                            if (nError != 0)
                            {
                                MessageBox.Show("An error occurred in loading the KB database." +
                                    "  Please contact support for assistance providing the following error code:  " +
                                    nError.ToString(), "Data Error");
                                this.Close();
                                return;
                            }
                        }
                        else
                            _dataRootKB = "NoKnowledgeBase";
                    }
                    else
                    {
                        _dsKB = new DataSet();
                        nError = KBFuncs.LoadVDBtoDS(ref _dsKB, _dataRootKB + "\\" + _dataFolder + _KBFile);

                        if (nError != 0)
                        {
                            MessageBox.Show("An error occurred in loading the KB database." +
                                "  Please contact support for assistance providing the following error code:  " +
                                nError.ToString(), "Data Error");
                            this.Close();
                            return;
                        }
                    }
                }
            }

            // The help database always loads from the common application-data folder, whatever the
            // knowledge-base setting.
            _dsKBnHelp = new DataSet();
            nError = KBFuncs.LoadVDBtoDS(ref _dsKBnHelp, _dataRootHelp + "\\" + _dataFolder + _HelpFile);

            if (nError != 0)
            {
                MessageBox.Show("An error occurred in loading the Help database." +
                    "  Please contact support for assistance providing the following error code:  " +
                    nError.ToString(), "Data Error");
                this.Close();
                return;

            }

            // Rows with DocType 200 are dropped from the help set, and only DocType 200 rows are
            // kept from the knowledge-base set, so each source supplies one kind of document.
            // Deleted rows need AcceptChanges to be removed before Merge. This condition matches
            // the load condition above, so _dsKB is never null here.
            if (!_KBFile.Contains("Gen") && _dataRootKB != "NoKnowledgeBase")
            {
                foreach (DataRow dr0 in _dsKBnHelp.Tables["Docs"].Select("DocType = 200"))
                {
                    dr0.Delete();
                }
                _dsKBnHelp.Tables["Docs"].AcceptChanges();

                foreach (DataRow dr0 in _dsKB.Tables["Docs"].Select("DocType <> 200"))
                {
                    dr0.Delete();
                }
                _dsKB.Tables["Docs"].AcceptChanges();

                _dsKBnHelp.Tables["Docs"].Merge(_dsKB.Tables["Docs"]);
                _dsKBnHelp.Tables["SeeAlso"].Merge(_dsKB.Tables["SeeAlso"]);
                _dsKBnHelp.Tables["TextSearch"].Merge(_dsKB.Tables["TextSearch"]);
                _dsKBnHelp.AcceptChanges();
            }



            // Restores the saved geometry. A null width or height keeps the current size, and
            // saved sizes below the 525 by 240 minimum are ignored. The position is checked so the
            // window is not placed off every screen.
            if (_locDataSet.Tables["ScreenLocation"].Rows.Count > 0)
            {
                int nTop = (int)_locDataSet.Tables["ScreenLocation"].Rows[0]["Top"];
                int nLeft = (int)_locDataSet.Tables["ScreenLocation"].Rows[0]["Left"];
                int nWidth = (_locDataSet.Tables["ScreenLocation"].Rows[0]["Width"] != DBNull.Value
                    ? (int)_locDataSet.Tables["ScreenLocation"].Rows[0]["Width"] : this.Width);
                int nHeight = (_locDataSet.Tables["ScreenLocation"].Rows[0]["Height"] != DBNull.Value
                    ? (int)_locDataSet.Tables["ScreenLocation"].Rows[0]["Height"] : this.Height);
                if (nHeight >= 240) this.Height = nHeight;
                if (nWidth >= 525) this.Width = nWidth;
                Point pt = VerifyScreenLocation(new Point(nLeft, nTop));
                this.Top = pt.Y;
                this.Left = pt.X;
            }
            else
            {
                // On the first run a row is created from the current bounds, clamped to the
                // minimum, and saved at once, so PdfViewer_FormClosed has a row to update.
                DataRow drr = _locDataSet.Tables["ScreenLocation"].NewRow();
                drr["locationID"] = 99;
                drr["Top"] = this.Top;
                drr["Left"] = this.Left;
                drr["Width"] = (this.Width > 525 ? this.Width : 525);
                drr["Height"] = (this.Height > 240 ? this.Height : 240);
                _locDataSet.Tables["ScreenLocation"].Rows.Add(drr);
                string[] changedTable = { "ScreenLocation" };
                _locDataSet.AcceptChanges();
                nError = KBFuncs.OverWriteTables(_localData + "\\LocalSettings.dit",
                    ref _locDataSet, changedTable);
                if (nError != 0)
                {
                    MessageBox.Show("An error occurred in saving the new data folder.  " +
                        "Please contact support for assistance providing the following error code:  " +
                        nError.ToString(), "Data Error");
                    this.Close();
                    return;
                }
            }
            FormatTree();
            LoadTree();
            // Without a valid document key the first document is shown at page 1; for example,
            // starting with no arguments gives key 1, page 1.
            if (_DocIDIn <= 0)
            {
                _DocIDIn = 1;
                _PageNo = 1;
            }
            if (_PageNo <= 0) _PageNo = 1;
            // Same selection steps as RefreshSelection; only rows with a file name are opened.
            DataRow dr1 = _dsKBnHelp.Tables["Docs"].Rows.Find(_DocIDIn);
            if (dr1 != null && dr1["sFile"].ToString().Length > 0)
            {
                CollapseTree(UlTree.Nodes[1]);
                TreeNode[] tn = UlTree.Nodes.Find(_DocIDIn.ToString(), true);
                ExpandTree(tn[0]);
                UlTree.SelectedNode = tn[0];
                _SelectedItem = _DocIDIn;
                ShowDoc(false);
            }

            // These lines run after ShowDoc, so the See Also area starts hidden even when
            // LoadSeeAlso has just filled it. The next LoadSeeAlso call that finds links shows it
            // again.
            lstSeeAlso.Visible = false;
            lblSeeAlso.Visible = false;
            // Applied last so the small-screen limit overrides the restored size.
            GetScreenRes800by600();
        }

        /// <summary>
        /// Instance counterpart of ExpandTreeSt: expands the node and every ancestor.
        /// </summary>
        private void ExpandTree(TreeNode n)
        {
            n.Expand();
            if (n.Parent != null)
            {
                ExpandTree(n.Parent);
            }
        }
        /// <summary>
        /// Instance counterpart of CollapseTreeSt: collapses the descendants of n but not n itself.
        /// </summary>
        private void CollapseTree(TreeNode n)
        {
            foreach (TreeNode nn in n.Nodes)
            {
                nn.Collapse();
                if(n.Nodes.Count > 0)
                {
                    CollapseTree(nn);
                } 
            }
        }


        /// <summary>
        /// The form is shrunk and moved to the working area's top-left corner only when the screen
        /// is at most 800 by 600 and the form exceeds 798 by 594 in both directions. Example: a
        /// 1008 by 730 form on an 800 by 600 screen becomes 798 by 594. A form that is too large in
        /// only one direction is left alone.
        /// </summary>
        private void GetScreenRes800by600()
        {
            bool Is800x600 = false;

            Rectangle rct = Screen.FromControl(this).Bounds;
            if (rct.Height <= 600 && rct.Width <= 800) { Is800x600 = true; }
            else { Is800x600 = false; }
            if (Is800x600 && this.Width > 798 && this.Height > 594)
            {
                this.Width = 798;
                this.Height = 594;
                Screen scrRect = Screen.FromControl(this);
                this.Top = scrRect.WorkingArea.Top;
                this.Left = scrRect.WorkingArea.Left;
            }
        }
        /// <summary>
        /// Accepts the point only if some screen's working area contains it with at least 200
        /// pixels to spare on the right and bottom, so part of the window stays reachable. Example:
        /// on a working area 1920 wide starting at 0, X 1800 is past 1720 and is rejected. A
        /// rejected point moves to the primary screen's working-area top-left.
        /// </summary>
        private Point VerifyScreenLocation(Point pt)
        {
            int i, n;
            Screen[] scScreens = Screen.AllScreens;
            n = scScreens.GetUpperBound(0);
            bool screenFound = false;
            bool primeFound = false;
            int primeScreen = 0;
            // The loop visits every screen, so primeScreen ends as the primary screen's index even
            // after a match is found.
            for (i = 0; i <= n; i++)
            {
                if (screenFound && primeFound) break;
                if (scScreens[i].Primary) primeScreen = i;
                if (!screenFound)
                {
                    if (pt.X >= scScreens[i].WorkingArea.Left && pt.X <= scScreens[i].WorkingArea.Right - 200 &&
                        pt.Y >= scScreens[i].WorkingArea.Top && pt.Y <= scScreens[i].WorkingArea.Bottom - 200)
                    {
                        screenFound = true;
                    }
                }
            }
            if (!screenFound)
            {
                Rectangle rr = scScreens[primeScreen].WorkingArea;
                pt.X = rr.Left;
                pt.Y = scScreens[primeScreen].WorkingArea.Top;
            }
            return pt;
        }

        /// <summary>
        /// Opens the file in the shared pdfDoc, positions the view, and refreshes the page and zoom
        /// boxes. Any exception, such as a missing file or non-numeric zoom text, is logged and
        /// returned as false, so ShowDoc can show its not-found message.
        /// </summary>
        private bool LoadDoc(string sFile, int pageNo)
        {
            bool isOK = false;
            try
            {
                // For version 5 the introduction file is swapped for its _IRS variant. The whole
                // path is upper-cased in the process, which Windows file paths tolerate.
                if (sFile.ToUpper().Contains("INTRODUCTION.pdf".ToUpper()) && _nVer == 5)
                {
                    sFile = sFile.ToUpper().Replace("INTRODUCTION.pdf".ToUpper(), "INTRODUCTION_IRS.pdf".ToUpper());
                }
                pdfDoc.FilePath = sFile;
                // The requested page is 1-based. It is capped at the page count and converted to
                // the 0-based PageNumber; for example, page 12 of a 9-page file opens the last
                // page, index 8.
                if (pageNo > pdfDoc.PageCount) pageNo = pdfDoc.PageCount;
                // An empty zoom box means 100 percent. Otherwise the current zoom carries over to
                // the new document.
                if (tsTxtPercent.Text.Length == 0) tsTxtPercent.Text = "100";
                pdfPageView.Zoom = float.Parse(tsTxtPercent.Text);
                pdfDoc.PageMode = PDFPageMode.Unspecified;
                pdfPageView.PageNumber = pageNo - 1;
                tsTxtPageNo.Text = pageNo.ToString();

                tsTxtPageCount.Text = pdfDoc.PageCount.ToString();
                
                // The zoom is read back and rounded, so the box shows the value the view actually
                // uses.
                int zoom = (int)Math.Round(this.pdfPageView.Zoom, 0);
                tsTxtPercent.Text = zoom.ToString();
                isOK = true;
            }
            catch (Exception ex)
            {
                TraceWrite(ex);
                isOK = false;
            }
            return isOK;
        }

        /// <summary>
        /// Full-row selection with HideSelection off keeps the current document highlighted while
        /// focus is elsewhere.
        /// </summary>
        private void FormatTree()
        {
            UlTree.FullRowSelect = true;
            UlTree.HideSelection = false;
            UlTree.PathSeparator = "\\";
            UlTree.Scrollable = true;
            UlTree.ShowLines = true;
            UlTree.ShowRootLines = true;
        }
        /// <summary>
        /// Builds the tree from the Docs rows sorted by DocType, then G1 to G10. For each row, the
        /// first level (from DocType down) whose value differs from the previous row decides where
        /// the node goes. A new DocType starts a root node, a new G1 adds a child of the current
        /// root, and a new Gk adds a child of the node last added at level k-1. All deeper
        /// remembered values are then reset to this row's values. Node keys are iCode, which later
        /// Nodes.Find calls rely on.
        /// </summary>
        private void LoadTree()
        {
            // The sort is what makes the level comparison work. Docs must have at least one row,
            // since drs[0] is read unguarded.
            DataRow[] drs = _dsKBnHelp.Tables["Docs"].Select("", "DocType, G1, G2, G3, G4, G5, G6, G7, G8, G9, G10");

            int nDocType = Convert.ToInt32(drs[0]["DocType"]);
            int nG1 = Convert.ToInt32(drs[0]["G1"]);
            int nG2 = Convert.ToInt32(drs[0]["G2"]);
            int nG3 = Convert.ToInt32(drs[0]["G3"]);
            int nG4 = Convert.ToInt32(drs[0]["G4"]);
            int nG5 = Convert.ToInt32(drs[0]["G5"]);
            int nG6 = Convert.ToInt32(drs[0]["G6"]);
            int nG7 = Convert.ToInt32(drs[0]["G7"]);
            int nG8 = Convert.ToInt32(drs[0]["G8"]);
            int nG9 = Convert.ToInt32(drs[0]["G9"]);
            int nG10 = Convert.ToInt32(drs[0]["G10"]);
            bool firstRow = true;
            // The first row starts the first root and sets the baseline. The loop skips it, so it
            // never passes through the help-only filter below.
            TreeNode n_base = UlTree.Nodes.Add(drs[0]["iCode"].ToString(), drs[0]["sDesc"].ToString());
            // Placeholders, replaced as nodes are added at each level; a child always goes under
            // whatever node last filled the level above.
            TreeNode n_1 = new TreeNode();
            TreeNode n_2 = new TreeNode();
            TreeNode n_3 = new TreeNode();
            TreeNode n_4 = new TreeNode();
            TreeNode n_5 = new TreeNode();
            TreeNode n_6 = new TreeNode();
            TreeNode n_7 = new TreeNode();
            TreeNode n_8 = new TreeNode();
            TreeNode n_9 = new TreeNode();
            TreeNode n_10 = new TreeNode();

            foreach (DataRow dr in drs)
            {
                if (firstRow)
                {
                    firstRow = false;
                    continue;
                }
                // In help-only mode, rows whose sFolder starts with "KB" are left out. sFolder
                // must have at least two characters here or Substring throws.
                if (_dataRootKB == "NoKnowledgeBase" && dr["sFolder"].ToString().Substring(0, 2) == "KB")
                    continue;
                int nType = Convert.ToInt32(dr["DocType"]);
                int n1 = Convert.ToInt32(dr["G1"]);
                int n2 = Convert.ToInt32(dr["G2"]);
                int n3 = Convert.ToInt32(dr["G3"]);
                int n4 = Convert.ToInt32(dr["G4"]);
                int n5 = Convert.ToInt32(dr["G5"]);
                int n6 = Convert.ToInt32(dr["G6"]);
                int n7 = Convert.ToInt32(dr["G7"]);
                int n8 = Convert.ToInt32(dr["G8"]);
                int n9 = Convert.ToInt32(dr["G9"]);
                int n10 = Convert.ToInt32(dr["G10"]);
                // Example: the previous row is DocType 1, G1 2, G2 0 and this row is 1, 2, 3.
                // DocType and G1 match but G2 differs, so the row becomes a child of n_1, and G3
                // to G10 take this row's values. A row equal to the previous one at every level
                // adds no node.
                if (nType != nDocType)
                {
                    n_base = UlTree.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nDocType = nType;
                    nG1 = n1;
                    nG2 = n2;
                    nG3 = n3;
                    nG4 = n4;
                    nG5 = n5;
                    nG6 = n6;
                    nG7 = n7;
                    nG8 = n8;
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n1 != nG1)
                {
                    n_1 = n_base.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG1 = n1;
                    nG2 = n2;
                    nG3 = n3;
                    nG4 = n4;
                    nG5 = n5;
                    nG6 = n6;
                    nG7 = n7;
                    nG8 = n8;
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n2 != nG2)
                {
                    n_2 = n_1.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG2 = n2;
                    nG3 = n3;
                    nG4 = n4;
                    nG5 = n5;
                    nG6 = n6;
                    nG7 = n7;
                    nG8 = n8;
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n3 != nG3)
                {
                    n_3 = n_2.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG3 = n3;
                    nG4 = n4;
                    nG5 = n5;
                    nG6 = n6;
                    nG7 = n7;
                    nG8 = n8;
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n4 != nG4)
                {
                    n_4 = n_3.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG4 = n4;
                    nG5 = n5;
                    nG6 = n6;
                    nG7 = n7;
                    nG8 = n8;
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n5 != nG5)
                {
                    n_5 = n_4.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG5 = n5;
                    nG6 = n6;
                    nG7 = n7;
                    nG8 = n8;
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n6 != nG6)
                {
                    n_6 = n_5.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG6 = n6;
                    nG7 = n7;
                    nG8 = n8;
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n7 != nG7)
                {
                    n_7 = n_6.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG7 = n7;
                    nG8 = n8;
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n8 != nG8)
                {
                    n_8 = n_7.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG8 = n8;
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n9 != nG9)
                {
                    n_9 = n_8.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG9 = n9;
                    nG10 = n10;
                }
                else if (n10 != nG10)
                {
                    // Level 10 has no holder of its own, so such rows become leaves under n_9.
                    n_9.Nodes.Add(dr["iCode"].ToString(), dr["sDesc"].ToString());
                    nG10 = n10;
                }
            }
        }

        /// <summary>
        /// Returns true only when the server's Last-Modified time is later than the local file's
        /// last write time. The local directory is created as a side effect. An unreachable URL is
        /// logged and gives false. A response without a Last-Modified header also gives false,
        /// since modWeb stays at DateTime.MinValue.
        /// </summary>
        private bool CheckDates(string localDocPath)
        {
            bool bNew = false;
            WebClient client = new WebClient();
            client.Proxy = null;
            if (!Directory.Exists(Path.GetDirectoryName(_dataRootKB + "\\" + localDocPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_dataRootKB + "\\" + localDocPath));
            }

            string docPath = _dataWebPath;
            // All five separators are the same backslash, so the split happens at every backslash.
            // Joining the parts with "/" turns Data\KBPrv.dit into Data/KBPrv.dit, which is
            // appended to _dataWebPath.
            char sep = Convert.ToChar(@"\");
            char[] seps = { sep, sep, sep, sep, sep };
            string[] arr_Str = localDocPath.Split(seps);
            StringBuilder webDocPath = new StringBuilder();
            foreach (String folder in arr_Str)
            {
                webDocPath.Append(folder + "/");
            }
            // Removes the slash added after the last part.
            string gov_Path = webDocPath.ToString().Substring(0, webDocPath.Length - 1);
            DateTime modWeb = System.DateTime.MinValue;
            bool badUrl = false;
            try
            {
                // The stream is opened only to obtain the response headers and is closed straight
                // away.
                client.OpenRead(docPath + gov_Path).Close();
            }
            catch (Exception ex)
            {
                TraceWrite(ex);
                badUrl = true;
            }
            if (!badUrl)
            {
                WebHeaderCollection header = client.ResponseHeaders;
                for (int i = 0; i < header.Count; i++)
                {
                    // The key comparison is exact, so a header sent under another letter case is
                    // not matched.
                    if (header.GetKey(i) == "Last-Modified")
                    {
                        modWeb = DateTime.Parse(header.Get(i));
                        break;
                    }
                }
                // For a missing local file GetLastWriteTime returns a fixed early time, so any
                // dated server copy counts as newer.
                DateTime modLoc = File.GetLastWriteTime(_dataRootKB + "\\" + localDocPath);
                if (modLoc < modWeb)
                {
                    bNew = true;
                }
            }
            client.Dispose();
            return bNew;
        }

        /// <summary>
        /// Downloads the file from the web source only when it is missing locally. An existing file
        /// is kept as is, so callers delete it first when it must be refreshed. A failed download
        /// is logged, shown as an offline message and returns false.
        /// </summary>
        private bool DownLoadData(string localDocPath)
        {
            bool isOK = true;
            if (!File.Exists(_dataRootKB + "\\" + localDocPath))
            {
                WebClient client = new WebClient();
                client.Proxy = null;
                if (!Directory.Exists(Path.GetDirectoryName(_dataRootKB + "\\" + localDocPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_dataRootKB + "\\" + localDocPath));
                }

                string docPath = _dataWebPath;
                char sep = Convert.ToChar(@"\");
                char[] seps = { sep, sep, sep, sep, sep };
                string[] arr_Str = localDocPath.Split(seps);
                StringBuilder webDocPath = new StringBuilder();
                foreach (String folder in arr_Str)
                {
                    webDocPath.Append(folder + "/");
                }
                string gov_Path = webDocPath.ToString().Substring(0, webDocPath.Length - 1);
                try
                {
                    client.DownloadFile(docPath + gov_Path, _dataRootKB + "\\" + localDocPath);
                }
                catch (Exception ex)
                {
                    TraceWrite(ex);
                    MessageBox.Show("Knowledgebase source data curently not accessible.", "Knowledgebase Off Line",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    isOK = false;
                }
            }
            return isOK;

        }

        /// <summary>
        /// Same steps as DownLoadData; ShowDoc uses it for PDF files under KBHelp.
        /// </summary>
        private bool LocateAndDownLoad(string localDocPath)
        {
            bool isOK = true;
            if (!File.Exists(_dataRootKB + "\\" + localDocPath))
            {
                WebClient client = new WebClient();
                client.Proxy = null;
                if (!Directory.Exists(Path.GetDirectoryName(_dataRootKB + "\\" + localDocPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_dataRootKB + "\\" + localDocPath));
                }

                string docPath = _dataWebPath;
                char sep = Convert.ToChar(@"\");
                char[] seps = { sep, sep, sep, sep, sep };
                string[] arr_Str = localDocPath.Split(seps);
                StringBuilder webDocPath = new StringBuilder();
                foreach (String folder in arr_Str)
                {
                    webDocPath.Append(folder + "/");
                }
                string gov_Path = webDocPath.ToString().Substring(0, webDocPath.Length - 1);
                try
                {
                    client.DownloadFile(docPath + gov_Path, _dataRootKB + "\\" + localDocPath);
                }
                catch (Exception ex)
                {
                    TraceWrite(ex);
                    MessageBox.Show("Knowledgebase source data curently not accessible.", "Knowledgebase Off Line",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    isOK = false;
                }
            }
            return isOK;
        }

        /// <summary>
        /// Central display path for every selection. It finds the Docs row for _SelectedItem, makes
        /// sure knowledge-base files are present, opens the file at the right page and refreshes
        /// the See Also list. Keys of 0 or less and rows without a file name (tree headings) do
        /// nothing.
        /// </summary>
        private void ShowDoc(bool clicked)
        {
            if (_SelectedItem > 0)
            {
                DataRow drFile = _dsKBnHelp.Tables["Docs"].Rows.Find(_SelectedItem);
                if (drFile != null && drFile["sFile"].ToString().Length > 0)
                {
                    // Rows whose folder starts with "KB" are read from _dataRootKB and may need
                    // downloading; all others come from the help data root.
                    if (drFile["sFolder"].ToString().Length > 2 && drFile["sFolder"].ToString().Substring(0,2).ToUpper() == "KB")
                    {
                        // The master material PDF is the check for the whole cache. When a local
                        // copy exists and the server copy is newer, ClearrOldData deletes the
                        // local KBHelp folder, so each knowledge-base PDF is fetched again on
                        // demand.
                        Boolean isNew = drFile["sFile"].ToString().ToUpper() == "_Master Knowledgebase Material.pdf".ToUpper();
                        if (isNew == true)
                        {
                            if (File.Exists(_dataRootKB + "\\" + _pdfRootFolder + drFile["sFolder"].ToString() + drFile["sFile"].ToString()))
                            {
                                if (CheckDates(_pdfRootFolder + drFile["sFolder"].ToString() + drFile["sFile"].ToString()))
                                {
                                    ClearrOldData();
                                }
                            }
                        }

                        // Fetches the file if it is missing. On failure the offline message has
                        // already been shown, so the method stops without loading.
                        if (!LocateAndDownLoad(_pdfRootFolder + drFile["sFolder"].ToString() + drFile["sFile"].ToString()))
                        {
                            return;
                        }
                    }
                    // A user click opens page 1. Calls from Load or RefreshSelection keep the
                    // requested _PageNo.
                    if (clicked) _PageNo = 1;

                    bool isOK;

                    if (drFile["sFolder"].ToString().Length > 2 && drFile["sFolder"].ToString().Substring(0, 2).ToUpper() == "KB")
                    {
                        // The path is built as root + \KBHelp\ + sFolder + sFile with no separator
                        // added, so sFolder must end with a backslash or be empty.
                        isOK = LoadDoc(_dataRootKB + "\\" + _pdfRootFolder + drFile["sFolder"].ToString() + drFile["sFile"].ToString(), _PageNo);
                        if (!isOK)
                        {
                            MessageBox.Show("The requested file could not be located:\n\n" + _dataRootKB + "\\" + _pdfRootFolder +
                                 drFile["sFolder"].ToString() + drFile["sFile"].ToString() +
                                 "\n\nPlease verify the existance of the file at this location, and call support if this item is accessable.",
                                 "Item Not Found");
                            return;
                        }
                        LoadSeeAlso();

                    }
                    else
                    {
                        isOK = LoadDoc(_dataRootHelp + "\\" + _pdfRootFolder + drFile["sFolder"].ToString() + drFile["sFile"].ToString(), _PageNo);
                        if (!isOK)
                        {
                            MessageBox.Show("The requested file could not be located:\n\n" + _dataRootHelp + "\\" +
                                _pdfRootFolder +
                                 drFile["sFolder"].ToString() + drFile["sFile"].ToString() +
                                 "\n\nPlease verify the existance of the file at this location, and call support if this item is accessable.",
                                 "Item Not Found");
                            return;
                        }
                        LoadSeeAlso();
                    }
                
                }
            }
        }


        /// <summary>
        /// Looks up the current document's links in SeeAlso, ordered by iOrder. When there are
        /// none, the list is emptied and hidden.
        /// </summary>
        private void LoadSeeAlso()
        {
            DataRow[] aDR = _dsKBnHelp.Tables["SeeAlso"].Select("iCode = " + _SelectedItem.ToString(), "iOrder");
            if (aDR.Length > 0)
            {
                PopulateSeeAlso(aDR);
                lblSeeAlso.Visible = true;
                lstSeeAlso.Visible = true;
            }
            else
            {
                // DataSource is cleared first because a ListBox rejects Items.Clear while it is
                // bound.
                lstSeeAlso.DataSource = null;
                lstSeeAlso.Items.Clear();
                foreach (DataRow d in _dtSeeAlso.Rows)
                {
                    d.Delete();
                }
                _dtSeeAlso.AcceptChanges();

                lblSeeAlso.Visible = false;
                lstSeeAlso.Visible = false;
            }
        }

        /// <summary>
        /// Refills _dtSeeAlso from the link rows, keeping only targets that exist in Docs and have
        /// a file name, then rebinds the list.
        /// </summary>
        private void PopulateSeeAlso(DataRow[] aDR)
        {
            lstSeeAlso.DataSource = null;
            lstSeeAlso.Items.Clear();

            // Delete followed by AcceptChanges removes the rows for good while keeping the same
            // table.
            foreach (DataRow d in _dtSeeAlso.Rows)
            {
                d.Delete();
            }
            _dtSeeAlso.AcceptChanges();

            foreach (DataRow dr in aDR)
            {
                DataRow dr2 = _dsKBnHelp.Tables["Docs"].Rows.Find(Convert.ToInt32(dr["iCodeLink"]));

                if (dr2 != null && dr2["sFile"].ToString().Trim().Length > 0)
                {
                    DataRow dr3 = _dtSeeAlso.NewRow();
                    dr3["sDesc"] = dr2["sDesc"];
                    dr3["DocNo"] = Convert.ToInt32(dr["iCodeLink"]);
                    _dtSeeAlso.Rows.Add(dr3);
                }
            }
            _dtSeeAlso.AcceptChanges();
            // Binding and then setting ValueMember to DocNo makes SelectedValue the document key
            // that lstSeeAlso_Click reads.
            lstSeeAlso.DataSource = _dtSeeAlso;
            lstSeeAlso.ValueMember = "DocNo";
            lstSeeAlso.DisplayMember = "sDesc";

        }
        #region Page Caller Events
        /// <summary>
        /// The step size depends on the current zoom: 25 below 150, 50 from 150 to 400, and 100
        /// above. Example: 150 and 125 both become 100, and the result never goes under 25.
        /// Unreadable text is logged and treated as 100.
        /// </summary>
        private void tsBtnZoomOut_Click(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            int zoom = 100;
            try
            {
                zoom = Convert.ToInt32(tsTxtPercent.Text);
            }
            catch (Exception ex)
            {
                TraceWrite(ex);
            }
            int delta = 0;
            if (zoom < 150)
                delta = 25;
            else if (zoom <= 400)
                delta = 50;
            else
                delta = 100;
            int mag = zoom - delta;
            if (mag < 25) mag = 25;
            tsTxtPercent.Text = mag.ToString();
            pdfPageView.Zoom = float.Parse(tsTxtPercent.Text);
        }

        /// <summary>
        /// Same steps as zoom out, but added. Example: 125 becomes 150 but 150 becomes 200, and 950
        /// would give 1050, so it is capped at 1000.
        /// </summary>
        private void tsBtnZoomIn_Click(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            int zoom = 100;
            try
            {
                zoom = Convert.ToInt32(tsTxtPercent.Text);
            }
            catch (Exception ex)
            {
                TraceWrite(ex);
            }
            int delta = 0;
            if (zoom < 150)
                delta = 25;
            else if (zoom <= 400)
                delta = 50;
            else
                delta = 100;
            int mag = zoom + delta;
            if (mag > 1000) mag = 1000;
            tsTxtPercent.Text = mag.ToString();
            pdfPageView.Zoom = float.Parse(tsTxtPercent.Text);
        }

        /// <summary>
        /// Applies the typed zoom clamped to 25 through 1000; for example, 5 becomes 25 and 2000
        /// becomes 1000. Unreadable text falls back to 100.
        /// </summary>
        private void tsTxtPercent_Leave(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            int zoom = 100;
            try
            {
                zoom = Convert.ToInt32(tsTxtPercent.Text);
            }
            catch (Exception ex)
            {
                TraceWrite(ex);
            }
            if (zoom < 25)
                zoom = 25;
            else if (zoom > 1000)
                zoom = 1000;
            tsTxtPercent.Text = zoom.ToString();
            pdfPageView.Zoom = float.Parse(tsTxtPercent.Text);
        }

        /// <summary>
        /// Enter applies the zoom through the Leave handler, and Handled stops the carriage return
        /// from reaching the box.
        /// </summary>
        private void tsTxtPercent_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            if (e.KeyChar == '\r')
            {
                tsTxtPercent_Leave(sender, e);
                e.Handled = true;
            }
        }

        private void tsBtn100Percent_Click(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            tsTxtPercent.Text = "100";
            pdfPageView.Zoom = float.Parse(tsTxtPercent.Text);
        }

        /// <summary>
        /// After switching to fit-width mode, the view's computed zoom is rounded into the zoom
        /// box, so the step buttons start from it.
        /// </summary>
        private void tsBtnSizeWidth_Click(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            pdfPageView.ZoomMode = PDFZoomMode.FitWidth;

            int zoom = (int)Math.Round(this.pdfPageView.Zoom, 0);
            tsTxtPercent.Text = zoom.ToString();
        }

        /// <summary>
        /// Uses FitBoth, so the whole page fits; the zoom box is refreshed the same way.
        /// </summary>
        private void tsBtnSizeHeight_Click(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            pdfPageView.ZoomMode = PDFZoomMode.FitBoth;
            int zoom = (int)Math.Round(this.pdfPageView.Zoom, 0);
            tsTxtPercent.Text = zoom.ToString();
        }

        private void tsBtnPageFirst_Click(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            // PageNumber is 0-based: 0 is the first page and PageCount - 1 is the last.
            pdfPageView.PageNumber = 0;
        }

        private void tsBtnPageLast_Click(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            pdfPageView.PageNumber = pdfDoc.PageCount - 1;
        }

        /// <summary>
        /// Works on a 1-based copy of the page. On the first page pg stays 1, so index 0 is set
        /// again.
        /// </summary>
        private void tsBtnPagePrev_Click(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            int pg = pdfPageView.PageNumber + 1;
            if (pg > 1)
                pg--;
            else
                pg = 1;
            pdfPageView.PageNumber = pg - 1;
        }

        /// <summary>
        /// Stops at the last page; for example, with 9 pages, index 8 gives pg 9, which stays 9 and
        /// sets index 8 again.
        /// </summary>
        private void tsBtnPageNext_Click(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            int pg = pdfPageView.PageNumber + 1;
            if (pg < pdfDoc.PageCount)
                pg++;
            else
                pg = pdfDoc.PageCount;
            pdfPageView.PageNumber = pg - 1;
        }

        /// <summary>
        /// The typed page is clamped to 1 through PageCount, and unreadable text becomes 1 after
        /// logging. PageNumber is assigned only when it differs, so no redundant page change is
        /// raised.
        /// </summary>
        private void tsTxtPageNo_Leave(object sender, System.EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            int pg = 1;
            try
            {
                pg = Convert.ToInt32(tsTxtPageNo.Text);
            }
            catch (Exception ex)
            {
                TraceWrite(ex);
            }
            if (pg < 1)
                pg = 1;
            else if (pg > pdfDoc.PageCount)
                pg = pdfDoc.PageCount;
            if (pdfPageView.PageNumber != pg - 1)
            {
                pdfPageView.PageNumber = pg - 1;
            }
        }

        private void tsTxtPageNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;
            if (e.KeyChar == '\r')
            {
                tsTxtPageNo_Leave(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every page change comes through here, whether from buttons, typing or searching. It
        /// keeps _PageNo and the page box 1-based and in step with the view.
        /// </summary>
        private void pdfPageView_PageNumberChanged(object sender, System.EventArgs e)
        {
            _PageNo = pdfPageView.PageNumber + 1;
            tsTxtPageNo.Text = _PageNo.ToString();
        }
        #endregion

        /// <summary>
        /// Prints the selected document's file from disk with a separate PDFFile rather than the
        /// on-screen pdfDoc. It uses default printer settings, 200 dpi bitmaps and pages scaled to
        /// the printable area, with no dialog; printDoc and printPreviewDialog take no part. Open
        /// and print errors are logged and shown.
        /// </summary>
        private void tsBtnPrint_Click(object sender, EventArgs e)
        {
            if (pdfDoc.PageCount <= 0) return;

            int docNo;

            try
            {
                docNo = Convert.ToInt32(_SelectedItem);
            }
            catch
            {
                docNo = 0;
            }
            if (docNo == 0) return;

            DataRow drFile = _dsKBnHelp.Tables["Docs"].Rows.Find(docNo);
            if (drFile != null && drFile["sFile"].ToString().Length > 0)
            {
                // The folder prefix "KB" selects the knowledge-base root, as in ShowDoc.
                string dataPath = (drFile["sFolder"].ToString().Length >= 2 && drFile["sFolder"].ToString().Substring(0, 2).ToUpper() == "KB"
                    ? _dataRootKB : _dataRootHelp);
                string fullPath = dataPath + "\\" + _pdfRootFolder + drFile["sFolder"].ToString() + drFile["sFile"].ToString();
                try
                {

                    PDFFile file = PDFFile.Open(fullPath);
                    file.SerialNumber = "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";

                    PrinterSettings pSets = new PrinterSettings();
                    PDFPrintSettings pdfPrintSettings = new PDFPrintSettings(pSets);

                    pdfPrintSettings.BitmapPrintResolution = 200;
                    pdfPrintSettings.PageScaling = PageScaling.FitToPrintableArea;

                    file.Print(pdfPrintSettings);

                    file.Dispose();

                }
                catch (Exception ex) { TraceWrite(ex);
                MessageBox.Show("The document could not be opened for printing.  Please contact support for assistance.");
                }
            }            
        }

        private void printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
        }
        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {

        }
        private void printDoc_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {

        }

        /// <summary>
        /// Loops until the folder holds KBHelp\KB\, asking the user to pick another folder each
        /// time; sFldr must end with a backslash for the check to work. Example: picking X:\Share
        /// sets X:\Share\ and checks X:\Share\KBHelp\KB\. Cancel empties sFldr and returns false,
        /// which makes Load close the form.
        /// </summary>
        private bool CheckDirectory(ref string sFldr)
        {
 
            while (!Directory.Exists(sFldr + "KBHelp\\KB\\"))
            {

                MessageBox.Show("The required Knowledge Base data files cannot be located.  Please select the folder containing the Data and KBHelp folders.", "Invalid Data Location");
                FolderBrowserDialog fdBrowser = new FolderBrowserDialog();
                fdBrowser.SelectedPath = sFldr;
                fdBrowser.Description = "Select Location of System Data";
                fdBrowser.ShowNewFolderButton = false;
                if (fdBrowser.ShowDialog() == DialogResult.Cancel)
                {
                    sFldr = "";
                    return false;
                }
                sFldr = fdBrowser.SelectedPath + "\\";
            }
            return true;
        }

        /// <summary>
        /// Opens a linked document at page 1 after switching to the Contents tab and selecting its
        /// tree node. A link whose key has no tree node would throw at tn[0].
        /// </summary>
        private void lstSeeAlso_Click(object sender, EventArgs e)
        {
            if (lstSeeAlso.SelectedItems.Count == 0) return;
            int docNo = 0;
            try
            {
                docNo = Convert.ToInt32(lstSeeAlso.SelectedValue);
            }
            catch (Exception ex)
            {
                TraceWrite(ex);
            }
            // Unreadable or zero values are ignored.
            if (docNo == 0) return;
            _SelectedItem = docNo;
            tabMain.SelectTab(0);
            TreeNode[] tn = UlTree.Nodes.Find(_SelectedItem.ToString(), true);
            UlTree.SelectedNode = tn[0];
            ShowDoc(true);

        }

        /// <summary>
        /// Runs a case-insensitive substring search on each document's sWords text in TextSearch,
        /// keyed by iCode, and skips heading rows without a file. Old results are cleared before
        /// the empty-input check, so an empty search still empties the list.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            lstSearchResult.DataSource = null;
            lstSearchResult.Items.Clear();

            foreach (DataRow d in _dtSearchResults.Rows)
            {
                d.Delete();
            }
            _dtSearchResults.AcceptChanges();

            if (txtSearch.Text.Trim().Length == 0)
            {
                MessageBox.Show("Enter they text to search for in the box above.");
                txtSearch.Focus();
                return;
            }
            this.Cursor = Cursors.WaitCursor;

            string srchStr = txtSearch.Text.Trim().ToUpper();
            
            // In help-only mode only rows with iCode below 800000 are searched. Otherwise the
            // empty filter selects every row.
            string qrString = (_dataRootKB == "NoKnowledgeBase"
                ? "ICODE < 800000"
                : "");

            foreach (DataRow dr in _dsKBnHelp.Tables["Docs"].Select(qrString))
            {
                if (dr["sFile"].ToString().Trim().Length == 0) continue;
                DataRow drW = _dsKBnHelp.Tables["TextSearch"].Rows.Find(Convert.ToInt32(dr["iCode"]));
                if (drW != null && drW["sWords"].ToString().Trim().ToUpper().Contains(srchStr))
                {
                    DataRow drr = _dtSearchResults.NewRow();
                    drr["DocNo"] = dr["iCode"];
                    drr["sDesc"] = dr["sDesc"];
                    _dtSearchResults.Rows.Add(drr);
                }
            }
            _dtSearchResults.AcceptChanges();
            // A placeholder row with DocNo 0 tells the user nothing matched; lstSearchResult_Click
            // ignores it through its zero check.
            if (_dtSearchResults.Rows.Count == 0)
            {
                DataRow drr = _dtSearchResults.NewRow();
                drr["DocNo"] = 0;
                drr["sDesc"] = "No Matching Items";
                _dtSearchResults.Rows.Add(drr);
                _dtSearchResults.AcceptChanges();
            }

            lstSearchResult.DataSource = _dtSearchResults;
            lstSearchResult.DisplayMember = "sDesc";
            lstSearchResult.ValueMember = "DocNo";

            txtSearch.Focus();
            this.Cursor = Cursors.Default;
            return;
        }

        /// <summary>
        /// Enter runs the same search as the button.
        /// </summary>
        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') { btnSearch_Click(sender, e); }
        }

        /// <summary>
        /// Same steps as lstSeeAlso_Click, applied to the search result list.
        /// </summary>
        private void lstSearchResult_Click(object sender, EventArgs e)
        {
            if (lstSearchResult.SelectedItems.Count == 0) return;
            int docNo = 0;
            try
            {
                docNo = Convert.ToInt32(lstSearchResult.SelectedValue);
            }
            catch (Exception ex)
            {
                TraceWrite(ex);
            }
            if (docNo == 0) return;
            _SelectedItem = docNo;
            tabMain.SelectTab(0);
            TreeNode[] tn = UlTree.Nodes.Find(_SelectedItem.ToString(), true);
            UlTree.SelectedNode = tn[0];
            ShowDoc(true);

        }

        /// <summary>
        /// Node names are iCode keys. A non-numeric name, 0, or the document already shown is
        /// ignored, so clicking the current node does not reload it or reset its page.
        /// </summary>
        private void UlTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            int n_SelectedItem;

            try
            {
                n_SelectedItem = Convert.ToInt32(e.Node.Name);
            }
            catch
            {
                n_SelectedItem = 0;
            }

            if (n_SelectedItem == 0 || n_SelectedItem == _SelectedItem) return;


            _SelectedItem = n_SelectedItem;

            ShowDoc(true);
        }

        /// <summary>
        /// Swaps the search button for the text box and the Next button; the previous-result button
        /// stays hidden.
        /// </summary>
        private void tsbtnsearch_Click(object sender, EventArgs e)
        {
            this.tsTextSch.Visible = true;
            this.tsbtnNxt.Visible = true;
            this.tsbtnsearch.Visible = false;
        }

        /// <summary>
        /// Enter searches and reports when nothing is found. Escape restores the Find text, hides
        /// the search controls, clears highlights and resets the search state.
        /// </summary>
        private void tsTextSch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!FindTextSearch())
                {
                    MessageBox.Show(this, "Search returned no results.", "Document Search", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                // Setting the text also raises tsTextSch_TextChanged, which clears the search and
                // resets the start page.
                this.tsTextSch.Text = "Find";
                this.tsTextSch.Visible = false;
                this.tsbtnNxt.Visible = false;
                this.tsbtnPrv.Visible = false;
                this.tsbtnsearch.Visible = true;
                this.pdfPageView.ClearSearch();
                this.incrementalSearchStarted = false;
            }
        }

        /// <summary>
        /// Works in two modes. Starting fresh, it scans pages from searchpage, wrapping round, and
        /// stops at the first page with hits; that page is shown, its hit count saved in
        /// pageFoundCount, and all hits highlighted. Once started, each call uses up one hit. While
        /// hits remain on the page it highlights the next one; otherwise it moves searchpage to the
        /// following page (wrapping to 0), resets the mode and scans again.
        /// </summary>
        private bool FindTextSearch()
        {
            int currentpage = this.pdfPageView.PageNumber;
            int pagecount = this.pdfDoc.Pages.Count;
            bool found = false;
            if (!incrementalSearchStarted)
            {
                for (int i = 0; i < this.pdfDoc.Pages.Count; i++)
                {
                    // Example: with 10 pages and searchpage 8, the scan visits 8, 9, then 0 to 7
                    // through the modulo.
                    int p = i + searchpage;

                    if (p >= pagecount)
                    {
                        p %= pagecount;
                    }

                    O2S.Components.PDFView4NET.PDFPage page = this.pdfDoc.Pages[p];
                    PDFSearchTextResultCollection resultsCollection = this.pdfDoc.Pages[p].SearchText(this.tsTextSch.Text);
                    pageFoundCount = resultsCollection != null ? resultsCollection.Count : 0;

                    if (pageFoundCount > 0)
                    {
                        if (currentpage != p)
                        {
                            this.pdfPageView.PageNumber = p;
                        }
                        this.tsTextSch.Focus();
                        found = true;
                        incrementalSearchStarted = true;
                        break;
                    }
                }

                if (found)
                {
                    this.pdfPageView.SearchText(this.tsTextSch.Text, PDFHighlightSearchResultsMode.HighlightAllPages);
                }
            }
            else
            {
                // In this mode the method returns true even when the rescan below finds nothing,
                // because the recursive result is not used.
                found = true;
                pageFoundCount--;

                if (pageFoundCount > 0)
                {
                    this.pdfPageView.HighlightNextSearchResult();
                }
                else
                {
                    int pagesTotal = this.pdfDoc.Pages.Count;
                    int currentpageindex = this.pdfPageView.PageNumber;

                    int nextpageindex = currentpageindex + 1;

                    if (nextpageindex >= pagesTotal)
                    {
                        // After the last page, the scan restarts at index 0.
                        nextpageindex = nextpageindex - pagesTotal;
                    }

                    incrementalSearchStarted = false;
                    searchpage = nextpageindex;

                    this.FindTextSearch();
                }
            }
            return found;
        }

        private void tsbtnPrv_Click(object sender, EventArgs e)
        {
        }

        private void tsbtnNxt_Click(object sender, EventArgs e)
        {
            FindTextSearch();
        }

        /// <summary>
        /// Any edit restarts the search from the page currently shown.
        /// </summary>
        private void tsTextSch_TextChanged(object sender, EventArgs e)
        {
            this.pdfPageView.ClearSearch();
            this.incrementalSearchStarted = false;
            this.searchpage = this.pdfPageView.PageNumber;
        }

        /// <summary>
        /// Saves position and size, no smaller than the form minimum. Nothing is saved when Load
        /// closed before the ScreenLocation row existed.
        /// </summary>
        private void PdfViewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_locDataSet == null || _locDataSet.Tables["ScreenLocation"] == null ||
                _locDataSet.Tables["ScreenLocation"].Rows.Count == 0) return;
            _locDataSet.Tables["ScreenLocation"].Rows[0]["Top"] = this.Top;
            _locDataSet.Tables["ScreenLocation"].Rows[0]["Left"] = this.Left;
            _locDataSet.Tables["ScreenLocation"].Rows[0]["Width"] = (this.Width > 525 ? this.Width : 525);
            _locDataSet.Tables["ScreenLocation"].Rows[0]["Height"] = (this.Height > 240 ? this.Height : 240);
            string[] changedTable = { "ScreenLocation" };
            _locDataSet.AcceptChanges();
            // Only the ScreenLocation table is written back. An error is reported, but the close
            // still goes ahead.
            int nError = KBFuncs.OverWriteTables(_localData + "\\LocalSettings.dit",
                ref _locDataSet, changedTable);
            if (nError != 0)
            {
                MessageBox.Show("An error occurred in saving the new data folder.  " +
                    "Please contact support for assistance providing the following error code:  " +
                    nError.ToString());
            }
        }
        /// <summary>
        /// Acts only for web data. The open document is closed first so its file can be deleted.
        /// The KBHelp folder name loses its trailing backslash, and the folder is removed
        /// recursively. The Data folder with the databases is not touched, and ShowDoc downloads
        /// the requested PDF again right after.
        /// </summary>
        private void ClearrOldData()
        {
            if (_dataOnWeb)
            {
                pdfDoc.Close();
                string rootDir = _dataRootKB + "\\" + _pdfRootFolder.Substring(0, _pdfRootFolder.Length - 1);
                if (Directory.Exists(rootDir))
                {
                    try
                    {
                        Directory.Delete(rootDir, true);
                    }
                    catch (Exception ex)
                    {
                        TraceWrite(ex);
                        MessageBox.Show("An error occured purging old KB release", "Delete File Error");
                    }
                }
            }
        }
       /// <summary>
       /// Appends a block with the product name, version, time, message, inner exception, stack
       /// trace, target and source to an error log in the common application-data folder, and also
       /// writes the message to Trace. It returns "Ok", or the exception text if logging itself
       /// failed; every caller here ignores the result.
       /// </summary>
       public string TraceWrite(Exception exc)
        {
            try
            {
                StringBuilder traceMsg = new StringBuilder();
                traceMsg.Append("********************************************************************************************" + Environment.NewLine);
                traceMsg.Append("Application: " + System.Windows.Forms.Application.ProductName + " " + System.Windows.Forms.Application.ProductVersion + Environment.NewLine);
                traceMsg.Append("Date: " + DateTime.Now + Environment.NewLine);
                traceMsg.Append("Error Data: " + exc.Data + Environment.NewLine);
                traceMsg.Append("Error Message: " + exc.Message + Environment.NewLine);
                traceMsg.Append("Error InnerEx: " + exc.InnerException + Environment.NewLine);
                traceMsg.Append("Error StackTrace: " + exc.StackTrace + Environment.NewLine);
                traceMsg.Append("Error TargetSite: " + exc.TargetSite + Environment.NewLine);
                traceMsg.Append("Error Source: " + exc.Source + Environment.NewLine);
                traceMsg.Append("********************************************************************************************" + Environment.NewLine + Environment.NewLine);

                System.IO.File.AppendAllText(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\MimeLix\\CommonLocalData\\QUAMERAError.log", traceMsg.ToString());

                System.Diagnostics.Trace.Write(exc.Message + "..." + exc.StackTrace);
            }
            catch (Exception msg)
            {
                return msg.ToString();
            }
            return "Ok";
        }

    }
}
