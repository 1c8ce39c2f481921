/*
 * Shows the tracked files in a spreadsheet grid and lets the user edit the Reviewed, Action and
 * Comments columns, tick rows for reports, add or remove files, and set the two dates that drive
 * evaluation. Loading, processing, saving and reporting are handed to the AutoProcessSOL instance
 * built in the constructor, which is given this form. PopulateSOLGrid rebuilds dtGrid from the
 * DMIFiles table in ASOL.dsVDB, and FormatDataGrid binds and styles it. Grid rows line up by index
 * with dtGrid rows. Per-file state is kept in ASOL's tables (htFilePrint, htFileAlertChgd,
 * htFileStatus, htFileProcessRemoved), which the grid handlers read and update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using SOLTrackingPlugInLib;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Reflection;
using DMICustomMessageBox;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;


namespace SolWin
{
	public partial class Mainform : SOLTrackingPlugIn
	{
		/// <summary>
		/// Column positions are shared by the sheet and by dtGrid, because SortGrid turns a sheet
		/// column index into a dtGrid column name. They therefore have to match the DMIFiles column
		/// order, with the added Report column last at 11. This agrees with the sheet's ColumnCount
		/// of 12.
		/// </summary>
		private const int _cmpCD = 0;
		private const int _flCD = 1;
		private const int _flNm = 2;
		private const int _LstMd = 3;
		private const int _cmpNm = 4;
		private const int _alrt = 5;
		private const int _nxtSol = 6;
		private const int _rvwd = 7;
		private const int _Actn = 8;
		private const int _cmmt = 9;
		private const int _AltRvwd = 10;
		private const int _rpt = 11;

		/// <summary>
		/// Copied from ASOL.CommonData in LoadThis. MainformClosing uses it as the folder that
		/// receives Startup.txt.
		/// </summary>
		private string sCommonData;
		/// <summary>
		/// Copied from ASOL.PrevPath in LoadThis, after StartUp has run.
		/// </summary>
		private string sPrevPath = "";
      /// <summary>
      /// Holds a date box's IntDateYYYYMMDD value when the box is entered. txtSOLDate_Leave
      /// compares it with the current value to decide whether the date changed.
      /// </summary>
      private object oTempVal = "";

      /// <summary>
      /// Report viewers returned by ASOL.RunReport. They are kept so MainformClosing can close and
      /// dispose each one.
      /// </summary>
      public ArrayList alReports = new ArrayList();
      /// <summary>
      /// Built from the grid font in LoadThis. Bold marks Action dates that fall before the Report
      /// As Of date.
      /// </summary>
      public Font fBold1;
      public Font fNotBold1;
      /// <summary>
      /// Value of the active cell, captured in GridSOL_EnterCell. A null value is replaced by "-1"
      /// so Equals can always be called on it. It is reset to "-1" after a handled change so the
      /// next edit counts as a change.
      /// </summary>
      private object currValue = "-1";
      /// <summary>
      /// Progress window shown while report data is built. Mainform_Move keeps it positioned over
      /// this form.
      /// </summary>
      public ProcessingMessage pm;
		private CommentForm cForm;
      /// <summary>
      /// Created in the constructor and disposed together with the form's components in Dispose.
      /// </summary>
      private AutoProcessSOL ASOL;  
	  
      /// <summary>
      /// Data source bound to GridSOL. PopulateSOLGrid and SortGrid refill it in place, so the
      /// binding set in FormatDataGrid is made only once.
      /// </summary>
      public DataTable dtGrid;

      /// <summary>
      /// FileCodes of the rows in the current grid selection, each listed once.
      /// GridSOL_SelectionChanged rebuilds it.
      /// </summary>
      public List<int> selectedfiles = new List<int>();

      /// <summary>
      /// Cell value when edit mode starts. GridSOL_SubEditorClosed compares it with the value after
      /// the comment editor closes.
      /// </summary>
      private object CellValueCurr = null;
      /// <summary>
      /// Sort state: Sort_Asc is the direction and ManualSort is set once the user sorts.
      /// fromPopGrid stays true while PopulateSOLGrid re-applies the sort, so the direction is not
      /// toggled. _lastSortCol is -1 until a column has been sorted.
      /// </summary>
      private bool Sort_Asc = true;
      private bool ManualSort;
      private bool fromPopGrid;
      private int _lastSortCol = -1;
      
		public Mainform()
		{
			InitializeComponent();
			ButtonIconsizer.SizeIcons(this);

			// Replaces the grid's default renderers with focus, column header and corner
			// renderers, removes the scrollbar renderers and whitens the empty area below the
			// rows.
			GridSOL.InterfaceRenderer = null;
			GridSOL.FocusRenderer = new DefaultFocusIndicatorRenderer();
			this.GridSOL.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = (IRenderer)new ColumnHeaderRenderer();
			this.GridSOL.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
			this.GridSOL.ActiveSheet.SheetCorner.DefaultStyle.Renderer = (IRenderer)new CornerRenderer();
			((FpScrollBar)this.GridSOL.HorizontalScrollBar).Renderer = null;
			((FpScrollBar)this.GridSOL.VerticalScrollBar).Renderer = null;
			this.GridSOL_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;

			FarPoint.Win.Spread.InputMap inMap = new FarPoint.Win.Spread.InputMap();
			inMap = GridSOL.GetInputMap(InputMapMode.WhenAncestorOfFocused);
			// Return moves to the next column and wraps to the next row. It is mapped both when
			// the grid itself has focus and when a cell editor inside it has focus, so the key
			// acts the same while editing.
			inMap.Put(new FarPoint.Win.Spread.Keystroke(Keys.Return, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
			inMap = GridSOL.GetInputMap(InputMapMode.WhenFocused);
			inMap.Put(new FarPoint.Win.Spread.Keystroke(Keys.Return, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);

         // ASOL is created last and receives this form, whose controls it uses.
         pm = new ProcessingMessage();
         ASOL = new AutoProcessSOL(this);
		}

		public override void LoadThis()
		{
			// FileName comes from the plug-in base. When a file is supplied it is fixed, so the
			// browse button is hidden.
			ASOL.CurrentDMIFile = FileName;
			if (ASOL.CurrentDMIFile != null && ASOL.CurrentDMIFile.Length > 0)
			{
				btnBrowse.Visible = false;
			}
         // StartUp must run before CommonData and PrevPath are read, because both are copied from
         // ASOL right after it.
         ASOL.StartUp();
         sCommonData = ASOL.CommonData;
         sPrevPath = ASOL.PrevPath;
         fBold1 = new Font(GridSOL.Font, FontStyle.Bold);
         fNotBold1 = new Font(GridSOL.Font, FontStyle.Regular);
         // SpreadSubEditSize is a shared instance; these settings place and size the comment
         // sub-editor that FormatDataGrid attaches to the Comments column.
         SpreadSubEditSize size = SpreadSubEditSize.Instance;

         // Set the location of the editor control
         size.EditorLocation = new Point(0, 0);

         // Set the size of the editor control
         size.SubEditSize = new Size(394, 192);
		 // Delete stays disabled until GridSOL_SelectionChanged finds at least one selected row.
		 btnDeleteLine.Enabled = false;
		}
		
		
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
          // The dialog starts in the current file's folder only when that file still exists.
          if (File.Exists(ASOL.CurrentDMIFile))
             openFileDialog1.InitialDirectory = Path.GetDirectoryName(ASOL.CurrentDMIFile);
	      openFileDialog1.Filter = "DMI files (*.DMI)|*.DMI";
	      openFileDialog1.RestoreDirectory = true;
			if(openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				ASOL.CurrentDMIFile = openFileDialog1.FileName;;
				txtPath.Text = ASOL.CurrentDMIFile;
				bool bExists = false;
				// Searches current DMIFiles rows for an exact, case-sensitive FileName match to
				// decide whether the chosen file is already tracked.
				foreach (DataRow row in ASOL.dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
				{
					if (row["FileName"].ToString() == openFileDialog1.FileName)
					{
						bExists = true;
						break;
					}
				}
				// An untracked file is marked "(File To Add)" in the group caption and the Add
				// button is enabled. A tracked file has the marker removed and Add disabled.
				if (!bExists)
				{
					grpBoxDirectory.Text += " (File To Add)";
					btnAddLine.Enabled = true;
				}
				else
				{
					if (grpBoxDirectory.Text.Contains("(File To Add)"))
						grpBoxDirectory.Text = grpBoxDirectory.Text.Replace("(File To Add)", "");
					btnAddLine.Enabled = false;
				}
			}
		}

      /// <summary>
      /// Rebuilds dtGrid in display order. The clone keeps the DMIFiles primary key, so each later
      /// Merge updates rows already present rather than adding them again. Each row therefore keeps
      /// the place of the first view that held it. The order is: Process, Modified and Removed
      /// rows; unreviewed rows with a positive day count; reviewed rows with a changed alert; then
      /// every remaining row, sorted by Action.
      /// </summary>
      public void PopulateSOLGrid(int iSave)
      {
         int iNumFilesToProcess = 0, iNumFilesRemoved = 0;
         if (dtGrid == null)
         {
            dtGrid = ASOL.dsVDB.Tables["DMIFiles"].Clone();
         }
         else
            dtGrid.Clear();

         DataView dvAlerts = new DataView(ASOL.dsVDB.Tables["DMIFiles"], 
            "Alerts = 'Process'", 
            "CompName asc",
            DataViewRowState.CurrentRows);

          DataView dvModifs = new DataView(ASOL.dsVDB.Tables["DMIFiles"],
            "Alerts = 'Modified'",
            "CompName asc",
            DataViewRowState.CurrentRows);

          DataView dvRemoved = new DataView(ASOL.dsVDB.Tables["DMIFiles"],
            "Alerts = 'Removed'",
            "CompName asc",
            DataViewRowState.CurrentRows);

          dtGrid.Merge(dvAlerts.ToTable());
          dtGrid.Merge(dvModifs.ToTable());
          dtGrid.Merge(dvRemoved.ToTable());

          StringBuilder sbAlerts = new StringBuilder("");
          int iDays;
          foreach (DataRow row in ASOL.dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
          {
             // Alerts holds either a status word or a day count. TryParse leaves 0 for a word, so
             // only rows with a positive count and an empty Reviewed value are collected. For
             // example, Alerts "30" with a blank Reviewed adds " FileCode = '17' OR" for file 17.
             int.TryParse(row["Alerts"].ToString(), out iDays);
				if ((row["Reviewed"].ToString().Trim() == "") && (iDays > 0))
					sbAlerts.Append(" FileCode = '" + row["FileCode"].ToString().Trim() + "' OR");
          }
          if (sbAlerts.Length > 0)
          {
             // Removes the trailing " OR" (3 characters) so the filter string is a valid
             // expression.
             sbAlerts.Remove(sbAlerts.Length - 3, 3);
             DataView dvAlerts1 = new DataView(ASOL.dsVDB.Tables["DMIFiles"],
                sbAlerts.ToString(),
                "CompName asc",
                DataViewRowState.CurrentRows);
             dtGrid.Merge(dvAlerts1.ToTable());
             // Empties the builder so the next loop can reuse it.
             sbAlerts.Remove(0, sbAlerts.Length);
          }
			// Files with a pending alert change whose original row in dtOrig already carries a
			// Reviewed value are placed next.
			foreach (int iKey in ASOL.htFileAlertChgd.Keys)
			{
				if (ASOL.dtOrig.Rows.Find(iKey)["Reviewed"].ToString().Trim() != "")
				{
					sbAlerts.Append(" FileCode = '" + iKey.ToString() + "' OR");
				}
			}
			if (sbAlerts.Length > 0)
			{
				sbAlerts.Remove(sbAlerts.Length - 3, 3);
				DataView dvAlerts1 = new DataView(ASOL.dsVDB.Tables["DMIFiles"],
				sbAlerts.ToString(),
				"CompName asc",
				DataViewRowState.CurrentRows);

				dtGrid.Merge(dvAlerts1.ToTable());
			}
          // With an empty filter this view holds every current row. It adds all files not yet
          // placed, in Action order.
          DataView dvNoAlerts = new DataView(ASOL.dsVDB.Tables["DMIFiles"],
                  "",
                  "Action asc",
                  DataViewRowState.CurrentRows);

          dtGrid.Merge(dvNoAlerts.ToTable());
          // The Report checkbox column exists only in dtGrid and is added once, the first time the
          // table is built.
          if (!dtGrid.Columns.Contains("Report"))
             dtGrid.Columns.Add("Report", typeof(bool));

          // Accepting first makes every row Unchanged. The Delete below then only marks a row, so
          // the foreach is not disturbed. The marked rows leave the table when FormatDataGrid
          // accepts changes.
          dtGrid.AcceptChanges();
          // These columns must accept DBNull so that DateTime.MinValue sentinels can be shown as
          // blanks.
          dtGrid.Columns["NextSOL"].AllowDBNull = true;
          dtGrid.Columns["Action"].AllowDBNull = true;
          dtGrid.Columns["Reviewed"].AllowDBNull = true;
			foreach (DataRow theRow in dtGrid.Rows)
			{
            // htFileProcessRemoved is keyed by the full CompName, so this check has to run before
            // the extension is stripped below.
            if (ASOL.htFileProcessRemoved.ContainsKey(theRow["CompName"]))
              theRow.Delete();
            else
            {
               if (theRow["Alerts"].ToString() == "Process"
                     || theRow["Alerts"].ToString() == "Modified")
                  iNumFilesToProcess++;
               if (theRow["Alerts"].ToString() == "Removed")
                  iNumFilesRemoved++;
               // DateTime.MinValue marks "no date" in DMIFiles. GridSOL_Change writes MinValue
               // back when a cell is cleared.
               if (theRow["NextSOL"] != DBNull.Value && (DateTime)theRow["NextSOL"] == DateTime.MinValue)
                  theRow["NextSOL"] = DBNull.Value;
               if (theRow["Action"] != DBNull.Value && (DateTime)theRow["Action"] == DateTime.MinValue)
                  theRow["Action"] = DBNull.Value;
                  // Cuts the name at its last dot, so "Smith.DMI" shows as "Smith". CellEndEdit
                  // appends ".DMI" again to look up htFileStatus.
                  if (theRow["CompName"].ToString().Contains("."))
                     theRow["CompName"] = theRow["CompName"].ToString().Remove(theRow["CompName"].ToString().LastIndexOf('.'));
               
            }
			}

			// Re-applies the user's last sort to the rebuilt table. fromPopGrid keeps SortGrid
			// from flipping the direction.
			if (ManualSort && _lastSortCol != -1)
			{
				fromPopGrid = true;
				SortGrid(_lastSortCol);
				fromPopGrid = false;
			}
			FormatDataGrid(this.GridSOL_Sheet1);

         string sText;
         // The Processing group appears only when something needs processing or was removed. When
         // it shows two lines, the label moves up from 23 to 18 so both lines fit.
         if (iNumFilesToProcess > 0 || iNumFilesRemoved > 0)
         {
            grpBoxProc.Visible = true;
            sText = "";
            if (iNumFilesToProcess > 0)
               sText = "Files to Process: " + iNumFilesToProcess.ToString();
            if (iNumFilesToProcess > 0 && iNumFilesRemoved > 0)
            {
               sText += "\n";
               lblProcess.Top = 18;
            }
            else
               lblProcess.Top = 23;
            if (iNumFilesRemoved > 0)
               sText += "Removed Files: " + iNumFilesRemoved.ToString();
            lblProcess.Text = sText;
         }
         else
            grpBoxProc.Visible = false;

         // Counted after FormatDataGrid has accepted changes, so rows deleted above are not
         // included.
         tlStrpStatFile.Text = dtGrid.Rows.Count + " Files";

			// if other user modified SOL data, SOL data is invalid
         if (iSave == 1 && ASOL.dsVDB.Tables["SOLDates"].Rows.Count > 0)
         {
            if ((DateTime)ASOL.dsVDB.Tables["SOLDates"].Rows[0]["DateFrom"] != DateTime.Parse(this.txtRepDate.Text) 
                  || (DateTime)ASOL.dsVDB.Tables["SOLDates"].Rows[0]["DateTo"] != DateTime.Parse(this.txtSOLDate.Text))
            {
               DialogResult dr = System.Windows.Forms.MessageBox.Show("The SOL data has been modified by another user.  Click 'OK' to re-process."
								, "Multi-User Synchronization"
                        , MessageBoxButtons.OKCancel
                        , MessageBoxIcon.Asterisk);
               if (dr == DialogResult.OK)
               {
                  this.txtRepDate.Text = ((DateTime)ASOL.dsVDB.Tables["SOLDates"].Rows[0]["DateFrom"]).ToShortDateString();
                  this.txtSOLDate.Text = ((DateTime)ASOL.dsVDB.Tables["SOLDates"].Rows[0]["DateTo"]).ToShortDateString();
                  btnSOLProc_Click(null, null);
               }
            }
         }
      }
		private void btnProcess_Click(System.Object sender, System.EventArgs e)
		{
         // Processing itself is done by ASOL, using the common data folder.
         ASOL.ProcessFiles(ASOL.sCommonData);
		}

      /// <summary>
      /// Turns the form's controls off (false, with a wait cursor) or back on (true). The date
      /// boxes are set read-only but kept white. Enabling btnSaveChgs raises its EnabledChanged
      /// handler, so turning controls on also sets _dataChanged.
      /// </summary>
      public void ControlOn(Boolean bOn)
      {
         if (!bOn)
         {
            Cursor.Current = Cursors.WaitCursor;
            btnBrowse.Enabled = false;
            btnProcess.Enabled = false;
            btnCancelChgs.Enabled = false;
            btnSaveChgs.Enabled = false;
            btnSOLRep.Enabled = false;
            btnSumRep.Enabled = false;
            txtRepDate.ReadOnly = true;
            txtSOLDate.ReadOnly = true;
            txtRepDate.BackColor = Color.White;
            txtSOLDate.BackColor = Color.White;
         }
         else if (bOn)
         {
            this.statusStrip1.ForeColor = Color.Black;
            this.txtRepDate.ReadOnly = false ;
            this.txtSOLDate.ReadOnly = false;
            btnCancelChgs.Enabled = true;
            btnBrowse.Enabled = true;
            btnProcess.Enabled = true;
            btnSaveChgs.Enabled = true;
            btnSOLRep.Enabled = true;
            btnSumRep.Enabled = true;
            Cursor.Current = Cursors.Default;
         }

      }
		/// <summary>
		/// Handles both report buttons. Each selected file is checked before any report data is
		/// built.
		/// </summary>
		private void lstReports_DoubleClick(System.Object sender, System.EventArgs e)
		{
         // htFilePrint holds one entry per ticked Rep checkbox, and at least one is required.
         if (ASOL.htFilePrint.Count < 1)
         {
            MessageBox.Show(this, "No clients have been selected for the report.  Please check the \"Rep\" checkboxes for the clients to include on the report.", "Report Selection", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
         }

         // SetHtFilePrint stores "Process" for files that still need processing. Those files are
         // listed, as in "{ Smith, Jones }", and left out of the report. Files also found in
         // htFileProcessRemoved are skipped.
         if (ASOL.htFilePrint.ContainsValue("Process"))
         {
            int index = 0;
            StringBuilder sbFileList = new StringBuilder();
            sbFileList.Append("{");
            foreach (int iKey in ASOL.htFilePrint.Keys)
            {
               if (ASOL.htFilePrint[iKey] != null && ASOL.htFilePrint[iKey].ToString() == "Process"
						&& ASOL.htFileProcessRemoved[ASOL.dsVDB.Tables["DMIFiles"].Rows.Find(iKey)["CompName"].ToString()] == null)
               {
                  sbFileList.Append(" " + ASOL.dsVDB.Tables["DMIFiles"].Rows.Find(iKey)["CompName"].ToString() + ",");
                  index++;
               }
            }
            if (index > 0)
            {
               string s = sbFileList.ToString();
               if (s.ToString().EndsWith(","))
                  s = s.Remove(s.Length - 1);
               s += " }";
               MessageBox.Show(this, (index > 1 ? "The files " : "The file ") + s + (index > 1 ? " need " : " needs ") + "to be processed and will not be included in the report."
                     , "Report Processing"
                     , MessageBoxButtons.OK
                     , MessageBoxIcon.Asterisk);
               Application.DoEvents();
            }
            // When every selected file needs processing, there is nothing left to report.
            if (index == ASOL.htFilePrint.Keys.Count)
               return;

         }

         pm.sLabel1 = "Generating Report";
			pm.sLabel2 = "Please Wait...";

         // Without ModData rows, no report can be built.
         if (ASOL.dsVDB.Tables["ModData"].Rows.Count < 1)
         {
            MessageBox.Show("No data is currently available for this report.  Please process your data files.", "Report Data", MessageBoxButtons.OK);
            return;
         }

         // Report data is rebuilt when no SOL table exists or ReportFilter returns false. The
         // progress window is shown first because the rebuild can take time.
         if (ASOL.ds.Tables["SOL"] == null || !ASOL.ReportFilter())
         {
            pm.Main = this.MainForm;
            pm.Show(this);
            Application.DoEvents();
            ASOL.GetDatasetSOLDMI("Reports", null, null);
         }
         // Makes sure the progress window is visible even when no rebuild was needed.
         if (!pm.Visible)
         {
            pm.Main = this.MainForm;
            pm.Show(this);
         }
			Application.DoEvents();

			// Button.ToString yields "System.Windows.Forms.Button, Text: Summary Report". Skipping
			// past the last ":" and the space after it leaves the button text, which selects "DMI
			// Summary". Any other text selects "SOL DMI".
			string sRepType = sender.ToString().Substring(sender.ToString().LastIndexOf(":") + 2) == "Summary Report" ? "DMI Summary" : "SOL DMI";

			// A returned viewer is kept in alReports so it can be closed with the form. Without
			// one, the progress window is hidden here.
			ReportingUtils.WPFRptViewer Viewer = ASOL.RunReport(sRepType);
			if (Viewer != null)
			{
            alReports.Add(Viewer);
			}
			else
				pm.Hide();
		}


		/// <summary>
		/// Runs from the date boxes' DmiInvalidDate handlers when the date is valid. It acts only
		/// if the value differs from the one recorded on entry. When the dates are equal, leaving
		/// the report box accepts them but leaving the SOL box rejects them.
		/// </summary>
		private void txtSOLDate_Leave(object sender, EventArgs e)
		{
          IxdaRix.DMIDateBox theTextBox = (IxdaRix.DMIDateBox)sender;
          if (theTextBox.IntDateYYYYMMDD.ToString() != oTempVal.ToString())
          {
             if (theTextBox.Name == "txtRepDate")
             {
                if (txtRepDate.DateTime > txtSOLDate.DateTime)
                {
                   DMIMessageBox.Show(this, "SOL Window date must be later than Report As Of date", "Invalid Dates");
                   theTextBox.Focus();
                   return;
                }
             }
             else
             {
                if (txtSOLDate.DateTime <= txtRepDate.DateTime)
                {
                   DMIMessageBox.Show(this, "SOL Window date must be later than Report As Of date", "Invalid Dates");
                   theTextBox.Focus();
                   return;
                }
             }
             // A valid change enables evaluation. It also records the new value, so leaving again
             // without an edit does nothing.
             btnSOLProc.Enabled = true;
             oTempVal = theTextBox.IntDateYYYYMMDD;
          }
		}

		public override void MainformClosing()
		{
			try
			{
				// Startup.txt gets seven newline-separated values: form top and left, report
				// viewer top, left, height and width, and the current path text.
				System.IO.StreamWriter swTxtFile = new System.IO.StreamWriter(sCommonData + "\\Startup.txt");
				swTxtFile.Write(
					Top.ToString() + "\n"
					+ Left.ToString() + "\n"
					+ ReportPos.iRepTop.ToString() + "\n"
					+ ReportPos.iRepLeft.ToString() + "\n"
					+ ReportPos.iRepHeight.ToString() + "\n"
					+ ReportPos.iRepWidth.ToString() + "\n"
					+ txtPath.Text.ToString()
					);//write a line to the file -- no line break after the last line
				swTxtFile.Close();//close the file
				swTxtFile.Dispose();
			}
			catch (Exception ex)
			{
            // Write errors are logged and shown; closing continues.
            SoltaZo.DataUtil.WriteExceptionsLog(ex);
				DMIMessageBox.Show(this, "An error occured writing system file. Please contact support with error code: " + ex.Message, "SOL Tracking Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Each viewer kept by the report handler is closed and disposed.
			int iCount = alReports.Count;
			for (int i = 0; i < iCount; i++)
			{
				// Taken as a Form, so that closing runs where the WPF viewer's type cannot be loaded (Mono).
				Form frm = (Form)alReports[i];
				frm.Close();
				frm.Dispose();
			}
		}

		private void Mainform_Load(object sender, EventArgs e)
		{
         // GetUpperBound(0) is the last index, so the loop covers every screen. The saved position
         // is kept only when the top-left corner is in some screen's working area with at least
         // 200 pixels to spare right and below. For example, with a working area 1920 wide, Left
         // 1800 fails because it is past 1720.
         Screen[] screens = Screen.AllScreens;
         int iScreens = screens.GetUpperBound(0);
         this.Top = ReportPos.iFormTop;
         this.Left = ReportPos.iFormLeft;
         bool bVisible = false;
         for (int i = 0; i <= iScreens; i++)
         {
            if (bVisible)
               break;
            if (!bVisible)
               if (this.Left >= screens[i].WorkingArea.Left && this.Left <= screens[i].WorkingArea.Right - 200 && this.Top >= screens[i].WorkingArea.Top && this.Top <= screens[i].WorkingArea.Bottom - 200)
                  bVisible = true;
         }
         // A position that fits no screen falls back to 0,0.
         if (!bVisible)
         {
            this.Left = 0;
            this.Top = 0;
         }

         // Save and Cancel start disabled. btnSaveChgs_EnabledChanged keeps _dataChanged in step
         // with Save.
         btnSaveChgs.Enabled = false;
         btnCancelChgs.Enabled = false;
			AssemblyName aName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
			// The status text is built from the assembly's Major.Minor.Build and then hidden.
			toolStripStatusLabel1.Text = "SOL Tracking Release " + aName.Version.Major.ToString() + "." + aName.Version.Minor.ToString() + "." + aName.Version.Build.ToString();
			toolStripStatusLabel1.Visible = false;
			tlStrpStatFile.Text = "";
		}

		public override void MainFormShown()
		{
          // A nonzero result from ListFiles disables the form's controls through ASOL.
          int iResult = ASOL.ListFiles(ASOL.sCommonData);
          if (iResult != 0)
             ASOL.DisableControls(false);
		}

		private void txtPath_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}


      private void DataGrdVwSOL_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
      {
      }

      /// <summary>
      /// Runs from GridSOL_Change after a Reviewed, Action or Comments cell changes. It updates
      /// highlighting, the Action date in DMIFiles, file status and the Save buttons. row indexes
      /// both the sheet and dtGrid.
      /// </summary>
      private void CellEndEdit(int row, int col)
      {
         int iFileCode = (int)dtGrid.Rows[row]["FileCode"];

         // Entering a Reviewed value clears the yellow highlight. This applies only to rows with
         // no pending alert change and with a day-count alert rather than Process, Removed or
         // Modified.
         if (col == _rvwd && dtGrid.Rows[row]["Reviewed"].ToString().Length > 0
               && ASOL.htFileAlertChgd[iFileCode] == null
               && dtGrid.Rows[row]["Alerts"].ToString().Trim() != "Process"
               && dtGrid.Rows[row]["Alerts"].ToString().Trim() != "Removed"
               && dtGrid.Rows[row]["Alerts"].ToString().Trim() != "Modified")
         {
            GridSOL_Sheet1.Cells[row, _alrt].BackColor = System.Drawing.Color.White;
            GridSOL_Sheet1.Cells[row, _nxtSol].BackColor = System.Drawing.Color.White;
            GridSOL_Sheet1.Cells[row, _rvwd].BackColor = System.Drawing.Color.White;
            GridSOL_Sheet1.Cells[row, _Actn].BackColor = System.Drawing.Color.White;
            GridSOL_Sheet1.Cells[row, _cmmt].BackColor = System.Drawing.Color.White;
         }

         // Reacts only to a real Action date; a null or DateTime.MinValue cell is ignored.
         if (col == _Actn && GridSOL_Sheet1.Cells[row, col].Value != null
               && (DateTime)GridSOL_Sheet1.Cells[row, col].Value != DateTime.MinValue)
         {
            // For a file with a pending alert change, setting a new Action date accepts that
            // change. Its AlertDates rows replace the file's rows in dtAlertOrig, the entry leaves
            // htFileAlertChgd and the highlight is cleared.
            if (GridSOL_Sheet1.Cells[row, col].Value != currValue && ASOL.htFileAlertChgd[iFileCode] != null)
            {
               DataTable dtAlerts = new DataView(ASOL.dsVDB.Tables["AlertDates"],
                  "FileCode = '" + iFileCode.ToString() + "'",
                  "",
                  DataViewRowState.CurrentRows).ToTable();
               foreach (DataRow drAlert in ASOL.dtAlertOrig.Select("FileCode = '" + iFileCode.ToString() + "'"))
                  drAlert.Delete();
               ASOL.dtAlertOrig.Merge(dtAlerts, false);
               ASOL.dtAlertOrig.AcceptChanges();
               ASOL.htFileAlertChgd.Remove(iFileCode);
               GridSOL_Sheet1.Cells[row, _alrt].BackColor = System.Drawing.Color.White;
               GridSOL_Sheet1.Cells[row, _nxtSol].BackColor = System.Drawing.Color.White;
               GridSOL_Sheet1.Cells[row, _rvwd].BackColor = System.Drawing.Color.White;
               GridSOL_Sheet1.Cells[row, _Actn].BackColor = System.Drawing.Color.White;
               GridSOL_Sheet1.Cells[row, _cmmt].BackColor = System.Drawing.Color.White;
            }
            ASOL.dsVDB.Tables["DMIFiles"].Rows.Find(iFileCode)["Action"] = GridSOL_Sheet1.Cells[row, col].Value;
            // Bold only when Action is strictly before the report date. Because this runs after
            // GridSOL_Change's font choice, it sets the final font, and FormatDataGrid uses the
            // same comparison.
            if ((DateTime)GridSOL_Sheet1.Cells[row, col].Value < txtRepDate.DateTime)
               GridSOL_Sheet1.Cells[row, col].Font = fBold1;
            else
               GridSOL_Sheet1.Cells[row, col].Font = fNotBold1;
         }

         // htFileStatus is keyed by the name with ".DMI" appended again. A missing or "Unchanged"
         // entry becomes "Changed"; any other status is left as it is. Rep clicks do not count as
         // data edits.
         if (col != _rpt)
         {
            if (ASOL.htFileStatus[GridSOL_Sheet1.Cells[row, _cmpNm].Value.ToString() + ".DMI"] == null || ASOL.htFileStatus[GridSOL_Sheet1.Cells[row, _cmpNm].Value.ToString() + ".DMI"].ToString() == "Unchanged")
               ASOL.htFileStatus[GridSOL_Sheet1.Cells[row, _cmpNm].Value.ToString() + ".DMI"] = "Changed";
         }
         // Compare Current Value vs. Changed Value
         if (col != _rpt && !currValue.Equals(GridSOL_Sheet1.Cells[row, col].Value))
         {
            btnSaveChgs.Enabled = true;
            btnCancelChgs.Enabled = true;
         }
      }
      private void DataGrdVwSOL_CellEndEdit(object sender, DataGridViewCellEventArgs e)
      {
      }

      /// <summary>
      /// Handles Enter for both date boxes, recording the value that txtSOLDate_Leave later
      /// compares against.
      /// </summary>
      private void txtRepDate_Enter(object sender, EventArgs e)
      {
			Application.DoEvents();
          IxdaRix.DMIDateBox theTextBox = (IxdaRix.DMIDateBox)sender;
          oTempVal = theTextBox.IntDateYYYYMMDD;
      }

        /// <summary>
        /// Binds dtGrid on the first call and styles it, from column layout to per-row fonts and
        /// colours. It runs again after each change and sort, because those refill the rows.
        /// </summary>
        private void FormatDataGrid(SheetView dgvSOL)
        {
			// The Comments column gets a cell type that opens SpreadSubEditor. The subeditor
			// handlers seed it and watch it close.
			DMIEditorBaseCellType sct = new DMIEditorBaseCellType();
			sct.AcceptsArrowKeys = FarPoint.Win.SuperEdit.AcceptsArrowKeys.None;
			sct.StringTrim = System.Drawing.StringTrimming.EllipsisCharacter;
			sct.SubEditor = new SpreadSubEditor();

			sct.TextOrientation = FarPoint.Win.TextOrientation.TextHorizontal;
			sct.WordWrap = false;

			// Accepting changes removes rows that PopulateSOLGrid marked deleted before they are
			// bound.
			dtGrid.AcceptChanges();
			if (GridSOL.DataSource == null)
					GridSOL.DataSource = dtGrid;
			GridSOL_Sheet1.Columns[_cmpCD].Visible = false;
			GridSOL_Sheet1.Columns[_flCD].Visible = false;
			GridSOL_Sheet1.Columns[_flNm].Visible = false;
			GridSOL_Sheet1.Columns[_LstMd].Visible = false;
			GridSOL_Sheet1.Columns[_AltRvwd].Visible = false;
			// Widths and heights come from hidden sizer labels. With AutoScaleMode.Font those
			// labels are scaled with the form, so the columns scale too.
			GridSOL_Sheet1.Columns[_cmpNm].Width = col260h20sizer.Width;
			GridSOL_Sheet1.Columns[_alrt].Width = col55sizer.Width; 
			GridSOL_Sheet1.Columns[_nxtSol].Width = col78sizer.Width; 
			GridSOL_Sheet1.Columns[_rvwd].Width = col63sizer.Width; 
			GridSOL_Sheet1.Columns[_Actn].Width = col77sizer.Width; 
			GridSOL_Sheet1.Columns[_cmmt].Width = col200sizer.Width; 
			GridSOL_Sheet1.Columns[_rpt].Width = col28sizer.Width;
			btnCheckAll.Visible = true;
			// Client name, alert and next-SOL columns are read-only; Reviewed, Action, Comments
			// and Rep stay editable.
			GridSOL_Sheet1.Columns[_cmpNm].Locked = true;
			GridSOL_Sheet1.Columns[_alrt].Locked = true;
			GridSOL_Sheet1.Columns[_nxtSol].Locked = true;

			GridSOL_Sheet1.Columns[_cmmt].CellType = sct;
			GridSOL_Sheet1.Columns[_cmpNm].Label = "Client File";
			GridSOL_Sheet1.Columns[_nxtSol].Label = "Next SOL";
			GridSOL_Sheet1.Columns[_rpt].Label = "Rep";

			GridSOL_Sheet1.Columns[_cmpNm].VerticalAlignment = CellVerticalAlignment.Center;
			GridSOL_Sheet1.Columns[_alrt].HorizontalAlignment =
			GridSOL_Sheet1.Columns[_nxtSol].HorizontalAlignment =
			GridSOL_Sheet1.Columns[_rvwd].HorizontalAlignment =
			GridSOL_Sheet1.Columns[_Actn].HorizontalAlignment =
			GridSOL_Sheet1.Columns[_rpt].HorizontalAlignment =
			CellHorizontalAlignment.Center;
			GridSOL_Sheet1.Columns[_alrt].VerticalAlignment =
			GridSOL_Sheet1.Columns[_nxtSol].VerticalAlignment =
			GridSOL_Sheet1.Columns[_rvwd].VerticalAlignment =
			GridSOL_Sheet1.Columns[_Actn].VerticalAlignment =
			GridSOL_Sheet1.Columns[_cmmt].VerticalAlignment =
			GridSOL_Sheet1.Columns[_rpt].VerticalAlignment =
			CellVerticalAlignment.Center;

			//Limit the Reviewed column to 10 characters
			FarPoint.Win.Spread.CellType.TextCellType cellTypeComn = new FarPoint.Win.Spread.CellType.TextCellType();
			cellTypeComn.MaxLength = 10;
			cellTypeComn.NullDisplay = "";
			GridSOL_Sheet1.Columns[_rvwd].CellType = cellTypeComn;
			dgvSOL.ColumnHeader.Rows[0].Height = col260h20sizer.Height;

			foreach (FarPoint.Win.Spread.Row theRow in dgvSOL.Rows)
			{
				if (theRow.Index > -1)
				{
					DataRow drRow = dtGrid.Rows[theRow.Index];
					DateTime dtDate;
					try
					{
						// DBNull or a value that cannot be converted throws, and a far-future date
						// is used, so an empty Action is never bold.
						dtDate = Convert.ToDateTime(drRow["Action"]);
					}
				catch
				{
						dtDate = new DateTime(2199, 12, 31);
					}

				if (dtDate < txtRepDate.DateTime)
					dgvSOL.Cells[theRow.Index,_Actn].Font = fBold1;
				else
					dgvSOL.Cells[theRow.Index,_Actn].Font = fNotBold1;
					// The Rep checkbox is restored from htFilePrint, keyed by FileCode, because
					// re-binding loses it.
					if (ASOL.htFilePrint[dgvSOL.Cells[theRow.Index, _flCD].Value] != null)
						dgvSOL.Cells[theRow.Index, _rpt].Value = true;
					dgvSOL.Cells[theRow.Index, _alrt].BackColor = System.Drawing.Color.White;
					dgvSOL.Cells[theRow.Index, _nxtSol].BackColor = System.Drawing.Color.White;
					dgvSOL.Cells[theRow.Index, _rvwd].BackColor = System.Drawing.Color.White;
					dgvSOL.Cells[theRow.Index, _Actn].BackColor = System.Drawing.Color.White;
					dgvSOL.Cells[theRow.Index, _cmmt].BackColor = System.Drawing.Color.White;

							// Colours are reset to white, then Process and Modified alerts are
							// green and Removed is red.
							if ((dgvSOL.Cells[theRow.Index, _alrt].Value).ToString().Trim() == "Process" || (dgvSOL.Cells[theRow.Index, _alrt].Value).ToString().Trim() == "Modified")
								dgvSOL.Cells[theRow.Index, _alrt].BackColor = System.Drawing.Color.PaleGreen;
							else if ((dgvSOL.Cells[theRow.Index, _alrt].Value).ToString().Trim() == "Removed")
								dgvSOL.Cells[theRow.Index, _alrt].BackColor = System.Drawing.Color.Red;
							else
							{
								int iDays;
								int.TryParse((dgvSOL.Cells[theRow.Index, _alrt].Value).ToString(), out iDays);
								// Otherwise the five editable columns turn yellow in two cases.
								// One is a pending alert change whose dtOrig row has a non-default
								// Action. The other is a positive day count with an empty Reviewed
								// value; for example, Alerts "45" with a blank Reviewed turns
								// yellow.
								if ((ASOL.htFileAlertChgd[dgvSOL.Cells[theRow.Index, _flCD].Value] != null
							&& (DateTime)ASOL.dtOrig.Rows.Find(ASOL.htFileAlertChgd[dgvSOL.Cells[theRow.Index, _flCD].Value])["Action"] != new DateTime(1, 1, 1))
							|| (iDays > 0 && (dgvSOL.Cells[theRow.Index, _rvwd].Value == null || dgvSOL.Cells[theRow.Index, _rvwd].Value.ToString().Trim() == "")))
									{
									dgvSOL.Cells[theRow.Index, _alrt].BackColor = System.Drawing.Color.Yellow;
									dgvSOL.Cells[theRow.Index, _nxtSol].BackColor = System.Drawing.Color.Yellow;
									dgvSOL.Cells[theRow.Index, _rvwd].BackColor = System.Drawing.Color.Yellow;
									dgvSOL.Cells[theRow.Index, _Actn].BackColor = System.Drawing.Color.Yellow;
									dgvSOL.Cells[theRow.Index, _cmmt].BackColor = System.Drawing.Color.Yellow;
								}
							}
			}
				theRow.Height = col260h20sizer.Height;
			}
			// The column widths were just reset, so Comments is stretched again to fill the grid.
			GridSOL_Resize(null, null);
		}
		private void btnCheckAll_Click(object sender, EventArgs e)
		{
         // If every row is ticked, all are unticked; otherwise all are ticked. On an empty grid
         // nothing happens. Each row is synced into htFilePrint.
         bool bIsChecked = true;
			foreach (FarPoint.Win.Spread.Row theRow in this.GridSOL_Sheet1.Rows)
         {
            if (GridSOL_Sheet1.Cells[theRow.Index, _rpt].Value == null || (bool)GridSOL_Sheet1.Cells[theRow.Index, _rpt].Value == false)
            {
               bIsChecked = false;
               break;
            }
         }
			foreach (FarPoint.Win.Spread.Row theRow in this.GridSOL_Sheet1.Rows)
         {
            GridSOL_Sheet1.Cells[theRow.Index, _rpt].Value = !bIsChecked;
				SetHtFilePrint(theRow.Index);
         }
      }

      private void btnRefresh_Click(object sender, EventArgs e)
      {
         // Reloads the file list only if the common data folder exists.
         if (Directory.Exists(ASOL.sCommonData))
            ASOL.ListFiles(ASOL.sCommonData);
      }

      private void Mainform_Move(object sender, EventArgs e)
      {
         // Centres the progress window horizontally and places its bottom at the form's middle.
         // For example, Top 100, Height 700 and a window height of 150 give a window Top of 300.
         pm.Top = this.Top + (this.Height / 2) - pm.Height;
         pm.Left = this.Left + (this.Width / 2) - (pm.Width / 2);

      }
      private void btnSOLProc_Click(object sender, EventArgs e)
      {
         // Both dates go to ASOL before evaluation. sender is passed through and is null when
         // PopulateSOLGrid triggers a re-run.
         ASOL.SolDate = txtSOLDate.DateTime;
         ASOL.RepDate = txtRepDate.DateTime;
         ASOL.EvaluateSOL(sender, ASOL.sCommonData);
      }

      private void DataGrdVwSOL_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
      {
      }

      private void DataGrdVwSOL_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
      {
      }

      /// <summary>
      /// Used to set the edit state: the getter always returns 0, setting 1 enables Save and
      /// Cancel, and other values are ignored.
      /// </summary>
      public int iCommentSave
      {
			get { return 0; }
         set
         {
            if (value == 1)
            {
               btnSaveChgs.Enabled = true;
               btnCancelChgs.Enabled = true;
            }
         }
      }


      private void DataGrdVwSOL_KeyDown(object sender, KeyEventArgs e)
      {
			}

		/// <summary>
		/// Returns true only when the user chooses Cancel. Yes saves first and returns false, No
		/// returns false, and a disabled Save button returns false without a prompt.
		/// </summary>
		public override bool SaveChanges()
		{
			if (btnSaveChgs.Enabled)
			{
				DialogResult _Upd = MessageBox.Show(this, "Changes have been made to SOL Tracking.  Save them now?", "Data Changed", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (_Upd == System.Windows.Forms.DialogResult.Yes)    //If 'Yes Save'
				{
					btnSaveChgs_Click(null, null);
				}
				else if(_Upd==DialogResult.Cancel)
					return true;
			}
			return false;
		}

		private void txtRepDate_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
		{
			// The date box reports "OK" for a valid date, which then goes on to the order check in
			// txtSOLDate_Leave.
			if(e.Message!="OK")
			{
				DMIMessageBox.Show(this, "Invalid report date: "+e.Message );
				this.txtRepDate.Focus();
			}
			else
				txtSOLDate_Leave(sender, null);
		}

		private void txtSOLDate_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
		{
			if(e.Message!="OK")
			{
				DMIMessageBox.Show(this, "Invalid SOL date: "+e.Message );
				this.txtSOLDate.Focus();
			}
			else
				txtSOLDate_Leave(sender, null);
		}

		private void btnSaveChgs_Click(object sender, EventArgs e)
      {
          // Saving is done by ASOL into the common data folder.
          ASOL.SaveData(ASOL.sCommonData);
      }

      private void btnCancelChgs_Click(object sender, EventArgs e)
      {
         // Reloads the list from the common data folder, which replaces the edited rows.
         if (Directory.Exists(ASOL.sCommonData))
            ASOL.ListFiles(ASOL.sCommonData);
      }

      private void btnAddLine_Click(object sender, EventArgs e)
      {
			// The file list is reloaded with "File Added" as its argument, and Save and Cancel are
			// enabled. A false result means the current file has no SOL data.
			if (ASOL.AddFile())
			{
				ASOL.ListFiles("File Added");
				btnSaveChgs.Enabled = true;
				btnCancelChgs.Enabled = true;
			}
			else
				DMIMessageBox.Show(this, "Current DMI file does not have SOL data specified.", "Missing Data");
      }

      private void btnDeleteLine_Click(object sender, EventArgs e)
      {
			// On success the list is reloaded with "File Deleted" and Delete is disabled until
			// there is a new selection.
			if (ASOL.RemovedFile())
			{
				ASOL.ListFiles("File Deleted");
				btnSaveChgs.Enabled = true;
				btnCancelChgs.Enabled = true;
				btnDeleteLine.Enabled = false;
			}
			else
				DMIMessageBox.Show(this, "No DMI file(s) are currently selected.", "Removed File");
		}

		/// <summary>
		/// Syncs one row's Rep checkbox into htFilePrint, keyed by FileCode. Rows with Process,
		/// Modified or Removed alerts are stored as "Process", which the report handler excludes.
		/// Other rows store the FileCode itself. Unticking removes the entry, and a null cell
		/// changes nothing.
		/// </summary>
		private void SetHtFilePrint(int row)
		{
			if (GridSOL_Sheet1.Cells[row, _rpt].Value != null && (bool)GridSOL_Sheet1.Cells[row, _rpt].Value)
			{
				if ((GridSOL_Sheet1.Cells[row, _alrt].Value).ToString().Trim() == "Process"
					|| (GridSOL_Sheet1.Cells[row, _alrt].Value).ToString().Trim() == "Modified"
               || (GridSOL_Sheet1.Cells[row, _alrt].Value).ToString().Trim() == "Removed")
					ASOL.htFilePrint[GridSOL_Sheet1.Cells[row, _flCD].Value] = "Process";
				else
					ASOL.htFilePrint[GridSOL_Sheet1.Cells[row, _flCD].Value] = GridSOL_Sheet1.Cells[row, _flCD].Value;
			}
			else if (GridSOL_Sheet1.Cells[row, _rpt].Value != null && !(bool)GridSOL_Sheet1.Cells[row, _rpt].Value)
			{
				ASOL.htFilePrint.Remove(GridSOL_Sheet1.Cells[row, _flCD].Value);
			}
		}
		private void GridSOL_ButtonClicked(object sender, EditorNotifyEventArgs e)
		{
			// Only clicks on the Rep checkbox column affect the report selection.
			if (e.Column == _rpt)
			{
				SetHtFilePrint(e.Row);
			}
		}

      private void GridSOL_SubEditorOpening(object sender, SubEditorOpeningEventArgs e)
      {
				// The comment sub-editor is given the cell's current text, the main window to
				// position against and the client file name.
				if (e.Column == _cmmt)
         {
            SpreadSubEditor sed = (SpreadSubEditor)e.SubEditor;
            sed.SetValue(GridSOL_Sheet1.Cells[e.Row, e.Column].Value);
				sed.MyLoc = this.MainForm;
				sed.CurrentFileName = GridSOL_Sheet1.Cells[e.Row, _cmpNm].Value.ToString();
			}
      }

      private void GridSOL_SubEditorClosed(object sender, SubEditorClosedEventArgs e)
      {
         if (e.Column == _cmmt)
         {
            // A changed non-null comment enables Save and Cancel.
            if (GridSOL_Sheet1.Cells[e.Row, e.Column].Value != null)
            {
               if (CellValueCurr == null || CellValueCurr.ToString().Trim() != GridSOL_Sheet1.Cells[e.Row, e.Column].Value.ToString().Trim())
               {
                  btnSaveChgs.Enabled = true;
                  btnCancelChgs.Enabled = true;
               }
            }
            else if (CellValueCurr != null && CellValueCurr.ToString().Trim().Length > 0)
            {
               // A comment cleared from non-empty text becomes "" in dtGrid. The change path then
               // runs by hand so the cleared text reaches DMIFiles.
               btnSaveChgs.Enabled = true;
               btnCancelChgs.Enabled = true;
               dtGrid.Rows[e.Row]["Comments"] = "";
               SpreadView sv = new SpreadView(GridSOL);
               GridSOL_Change(sender, new ChangeEventArgs(sv, e.Row, e.Column));
            }
         }
      }

      private void GridSOL_EditModeStarting(object sender, EditModeStartingEventArgs e)
      {
         // Captured for the comment check in GridSOL_SubEditorClosed.
         CellValueCurr = GridSOL_Sheet1.ActiveCell.Value;
      }

      private void GridSOL_EnterCell(object sender, EnterCellEventArgs e)
      {
         // Shows the full file path of the entered row and records the cell's starting value. For
         // example, an empty Reviewed cell records "-1", so typing any text counts as a change.
         txtFiePath.Text = dtGrid.Rows[e.Row]["FileName"].ToString();
         currValue = GridSOL_Sheet1.ActiveCell.Value;
         if (currValue == null)
            currValue = "-1";
      }

      private void btnSaveChgs_EnabledChanged(object sender, EventArgs e)
      {
         // The base-class changed flag follows the Save button, so any code that enables Save also
         // marks the data changed.
         this._dataChanged = btnSaveChgs.Enabled;
      }
		private void GridSOL_Change(object sender, ChangeEventArgs e)
		{
			// Only the editable data columns are handled, and only when the value differs from the
			// one seen on entry.
			if (e.Column == _Actn || e.Column == _rvwd || e.Column == _cmmt)
			{
				if (!currValue.Equals(GridSOL_Sheet1.Cells[e.Row, e.Column].Value))
				{
					Font fBold = new System.Drawing.Font(this.GridSOL.Font, FontStyle.Bold);
					Font fNotBold = new System.Drawing.Font(GridSOL.Font, FontStyle.Regular);

					if (e.Column == _Actn && GridSOL_Sheet1.Cells[e.Row, _Actn].Value != null)
					{
						DateTime dtAction = (DateTime)GridSOL_Sheet1.Cells[e.Row, _Actn].Value;
						// Marks an Action date on or before the report date as bold. CellEndEdit,
						// called next, applies its own rule afterwards.
						if (txtRepDate.DateTime >= dtAction)
							GridSOL_Sheet1.Cells[e.Row, e.Column].Font = fBold;
						else
							GridSOL_Sheet1.Cells[e.Row, e.Column].Font = fNotBold;
					}
               Application.DoEvents();
					btnSaveChgs.Enabled = true;
					btnCancelChgs.Enabled = true;
					CellEndEdit(e.Row, e.Column);

					// Copies the row's three editable values into DMIFiles. DBNull becomes "" for
					// text and DateTime.MinValue for Action, which PopulateSOLGrid shows as blank
					// again.
					DataRow drSOLActions = ASOL.dsVDB.Tables["DMIFiles"].Rows.Find(dtGrid.Rows[e.Row]["FileCode"]);
					
					drSOLActions["Comments"] = dtGrid.Rows[e.Row]["Comments"] == System.DBNull.Value ? "" : dtGrid.Rows[e.Row]["Comments"];
					drSOLActions["Reviewed"] = dtGrid.Rows[e.Row]["Reviewed"] == System.DBNull.Value ? "" : dtGrid.Rows[e.Row]["Reviewed"];
					drSOLActions["Action"] = dtGrid.Rows[e.Row]["Action"] == System.DBNull.Value ? System.DateTime.MinValue : dtGrid.Rows[e.Row]["Action"];
					
					// Reformatting restores the colours. currValue is reset so the next edit is
					// compared afresh.
					FormatDataGrid(GridSOL_Sheet1);

					currValue = "-1";
				}
			}
		}
		private void GridSOL_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Walks every selected range row by row and collects each FileCode once. Delete is
			// enabled only while at least one is selected.
			FarPoint.Win.Spread.Model.CellRange[] cr = GridSOL_Sheet1.GetSelections();
			selectedfiles.Clear();
			foreach (FarPoint.Win.Spread.Model.CellRange ci in cr)
			{
				for (int iCount = 0; iCount < ci.RowCount; iCount++)
				{
					if (!selectedfiles.Contains((int)GridSOL_Sheet1.Cells[ci.Row + iCount, _flCD].Value))
						selectedfiles.Add((int)GridSOL_Sheet1.Cells[ci.Row + iCount, _flCD].Value);
				}
			}
			if (selectedfiles.Count > 0)
				btnDeleteLine.Enabled = true;
			else
				btnDeleteLine.Enabled = false;
		}

		private void GridSOL_CellClick(object sender, CellClickEventArgs e)
		{
			// A header click sorts any column except Rep. The grid is then reformatted because the
			// rows are reloaded.
			if (e.ColumnHeader && e.Column != _rpt)
			{
				SortGrid(e.Column);
				FormatDataGrid(GridSOL_Sheet1);
			}
		}
		private void SortGrid(int col)
		{
         // A user click cycles the order: none to ascending, ascending to descending, descending
         // to ascending. A call from PopulateSOLGrid keeps the current direction.
         if (!fromPopGrid)
         {
            if (GridSOL_Sheet1.Columns[col].SortIndicator == SortIndicator.None)
            {
               Sort_Asc = true;
            }
            else if (GridSOL_Sheet1.Columns[col].SortIndicator == SortIndicator.Ascending)
            {
               Sort_Asc = false;
            }
            else
               Sort_Asc = true;
            ManualSort = true;
         }
         string sOrder = dtGrid.Columns[col].ColumnName + (Sort_Asc ? " asc" : " desc");

          // Sorts by copying the rows into a clone and re-importing them in sorted order. The
          // bound grid then shows dtGrid's new row order. Accepting changes first drops deleted
          // rows from the copy.
          DataTable DT = dtGrid.Clone();
          dtGrid.AcceptChanges();
          DT.Merge(dtGrid);
          dtGrid.Clear();
          foreach (DataRow DR in DT.Select("", sOrder))
          {
             dtGrid.ImportRow(DR);
          }

          // Render the sort indicator
          if (Sort_Asc)
             GridSOL_Sheet1.Columns[col].SortIndicator = SortIndicator.Ascending;
          else
             GridSOL_Sheet1.Columns[col].SortIndicator = SortIndicator.Descending;
          // Clear the indicators for all the columns except the one clicked
          for (int i = 0; i < GridSOL_Sheet1.ColumnCount; i++)
                if (i != col)
                   GridSOL_Sheet1.Columns[i].SortIndicator = SortIndicator.None;
			// Remembered so PopulateSOLGrid can sort the same column again after a rebuild.
			_lastSortCol = col;
      }

		private void GridSOL_Resize(object sender, EventArgs e)
		{
          // Comments takes whatever width the other visible columns leave, with 22 pixels held
          // back and a minimum of 100. For example, a grid 783 wide gives 761 available. The seven
          // columns total 260+55+78+63+77+200+28 = 761, so Comments stays 200; a grid 883 wide
          // makes it 300.
          float iFN = GridSOL_Sheet1.Columns[_cmmt].Width;
			float iRW = this.GridSOL.Width - 22;
			float iFWS = GridSOL_Sheet1.Columns[_cmpNm].Width
						+ GridSOL_Sheet1.Columns[_alrt].Width
						+ GridSOL_Sheet1.Columns[_nxtSol].Width
						+ GridSOL_Sheet1.Columns[_rvwd].Width
						+ GridSOL_Sheet1.Columns[_Actn].Width
						+ GridSOL_Sheet1.Columns[_cmmt].Width
						+ GridSOL_Sheet1.Columns[_rpt].Width;
         float iWidDif = iRW - iFWS;
			float iNewWidth = iFN + iWidDif;
			GridSOL_Sheet1.Columns[_cmmt].Width = iNewWidth < 100f ? 100f : iNewWidth;
      }

		private void Mainform_Resize(object sender, EventArgs e)
		{
          // Keeps the check-all button 47 pixels in from the grid's right edge as the form
          // resizes.
          btnCheckAll.Left = GridSOL.Left + GridSOL.Width - 47;
		}
    }
}
