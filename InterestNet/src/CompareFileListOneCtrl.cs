/*
 * A WinForms control for choosing the first of two files to compare. It scans a folder for DMI
 * files and opens each one with OpenDMIFileForImport. Files that hold at least one module are
 * listed in a Spread grid. LoadSpreadFormFilePath fills the _filesData list and the _fileslist
 * table in the same order, so one grid row index finds both a list row and its FileDataAndID.
 * Clicking a row marks this list as the first compare file, highlights that row, then runs the
 * base click handling. LoadModuleControl, after the base version and only when PasswordOk is true,
 * stores the chosen file data and a copy of the module selection, which the public properties then
 * return.
 */
using FarPoint.Win.Spread;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
	public class CompareFileListOneCtrl : ImportFileListCtrl
	{
		//****************************** mod to class variables for DataStoreTest app start **************************************
		private TypedDataSets.MultiModuleData.ModulesSelectDataTable _moduleSelection;
		/// <summary>
		/// Null until LoadModuleControl sets it from _filesData[row] or a caller uses the
		/// SelectedFileData setter.
		/// </summary>
		private FileDataAndID _selectedFileData;
		//****************************** mod to class variables for DataStoreTest app end **************************************
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Hidden label whose scaled Width sets column 1's width and whose Height sets the header
		/// and row heights.
		/// </summary>
		private System.Windows.Forms.Label col400h20sizer;
		private System.Windows.Forms.Label col100sizer;
		private System.Windows.Forms.Label col50sizer;
		public delegate void ClearAllDlgt();
		/// <summary>
		/// Raised at the end of every LoadSpreadFormFilePath call.
		/// </summary>
		public event ClearAllDlgt clearAll;

        //****************************** Set the default cell to no color start **************************************
        public CompareFileListOneCtrl()
        {
            InitializeComponent();

            // With no selection drawing, row highlighting comes only from the cell BackColor set
            // in sprFiles_CellClick.
            this.sprFiles_Sheet1.SelectionStyle = FarPoint.Win.Spread.SelectionStyles.None;
        }
        //****************************** Set the default cell to no color end   **************************************

        //****************************** mod to class variables for FinDMIQuery app start **************************************
        public string CurrentSearchPath => this._searchPath.ToString();
		public TypedDataSets.MultiModuleData.ModulesSelectDataTable ModulesSelectOne => this._moduleSelection;
		/// <summary>
		/// LoadModuleControl fills this text box with the chosen row's file name, and each folder
		/// load clears it to empty.
		/// </summary>
		public string SelectedFileName => this.txtFileComments.Text;

		public FileDataAndID SelectedFileData
		{
			get
			{
				return this._selectedFileData;
			}
			set
			{
				this._selectedFileData = value;
			}
		}

		//****************************** mod to class variables for FinDMIQuery app end **************************************
		//*********************  Mods for varying spread column widths based upon resolutions start *******************************
		protected override void LoadSpreadFormFilePath(string searchPath)
		{
			this.txtFilePath.Text = searchPath;
			// Both collections are cleared together so that their indexes stay aligned with the
			// rows added below.
			this._filesData.Clear();
			((System.Data.DataTable)this._fileslist).Clear();

			this._files = System.IO.Directory.GetFiles(searchPath + "\\", "*.DMI?");

			if (this._files.Count<string>() > 0)
			{
				foreach (string text in this._files)
				{
					string extension = System.IO.Path.GetExtension(text);
					// Keeps extensions of at most four characters including the dot, such as
					// ".DMI", or any whose upper-case form contains "DMI".
					if (extension.Length <= 4 || extension.ToUpper().Contains("DMI"))
					{
						if (System.IO.File.Exists(text))
						{
							using (OpenDMIFileForImport openDMIFileForImport = new OpenDMIFileForImport(this._IC, text))
							{
								FileDataAndID fileDataAndID = openDMIFileForImport.ProcessOpen();
								// A file that returns null or has no module rows is skipped, so
								// neither collection gets an entry for it.
								if (fileDataAndID != null && fileDataAndID.module != null && fileDataAndID.module.Module.Count<dsModule.ModuleRow>() > 0)
								{
									this._filesData.Add(fileDataAndID);
									ImportExportData.FileListRow fileListRow = this._fileslist.NewFileListRow();
									fileListRow.Identifier = fileDataAndID.fileID;
									string fileName = System.IO.Path.GetFileName(text);
									// Drops the last four characters, e.g. "Plan.DMI" becomes
									// "Plan", while "Plan.DMI1" becomes "Plan.".
									fileListRow.FileName = fileName.Substring(0, fileName.Length - 4);
									// Every field comes from the first row of the file's FileInfo
									// table. CreationDT is stored as an int and converted through
									// DataUtil.IntDateToDateTime.
									fileListRow.Name = (string)((System.Data.DataTable)fileDataAndID.genaral.FileInfo).Select()[0]["FileName"];
									fileListRow.UserName = (string)((System.Data.DataTable)fileDataAndID.genaral.FileInfo).Select()[0]["UserName"];
									fileListRow.FileDate = DataUtil.IntDateToDateTime((int)((System.Data.DataTable)fileDataAndID.genaral.FileInfo).Select()[0]["CreationDT"]);
									fileListRow.ModuleCount = fileDataAndID.module.Module.Count;
									fileListRow.UserComments = (string)((System.Data.DataTable)fileDataAndID.genaral.FileInfo).Select()[0]["UserComments"];
									fileListRow.FilerReleaseVer = DataUtil.FIN48ConvertRelease(((System.Data.DataTable)fileDataAndID.genaral.FileInfo).Select()[0]["nRelease"].ToString());
									this._fileslist.AddFileListRow(fileListRow);
								}
							}
						}
					}
				}
				((System.Data.DataTable)this._fileslist).AcceptChanges();
			}

			//****************************** mod method that loads spread start *****************************************

			this.sprFiles.DataSource = this._fileslist;
			this.sprFiles_Sheet1.Columns[0].Visible = false;

			// Widths are read from the sizer labels so they follow the form's font scaling.
			// Columns 2 and 6 get zero width and are hidden.
			this.sprFiles_Sheet1.Columns[1].Width = this.col400h20sizer.Width;
			this.sprFiles_Sheet1.Columns[2].Width = 0;
			this.sprFiles_Sheet1.Columns[2].Visible = false;

			this.sprFiles_Sheet1.Columns[3].Width = this.col100sizer.Width;
			this.sprFiles_Sheet1.Columns[4].Width = this.col50sizer.Width;
			this.sprFiles_Sheet1.Columns[5].Width = this.col50sizer.Width;
			this.sprFiles_Sheet1.Columns[6].Width = 0;
			this.sprFiles_Sheet1.Columns[6].Visible = false;

			this.sprFiles_Sheet1.ColumnHeader.Rows[0].Height = (float)(this.col400h20sizer.Height);

			foreach (Row item in (System.Collections.ICollection)this.sprFiles_Sheet1.Rows)
			{
				item.Height = (float)(this.col400h20sizer.Height);
			}

			// Hides every column from index 3 on, which overrides the widths set above, so column
			// 1 is the only visible column.
			for (int i = 3; i < this.sprFiles_Sheet1.ColumnCount; i++)
			{
				this.sprFiles_Sheet1.Columns[i].Visible = false;
			}
			this.txtFileComments.Text = "";
			//****************************** mod method that loads spread end *****************************************

			this.clearAll();
		}
		//*********************  Mods for varying spread column widths based upon resolutions end *******************************
		protected override void LoadModuleControl(ref int row)
		{
		//****************** Console.WriteLine start **************************

		Console.WriteLine("Load Files File 1 row is" + row.ToString());
		//****************** Console.WriteLine end **************************

		base.LoadModuleControl(ref row);
			// When PasswordOk is false, the earlier _moduleSelection and _selectedFileData are
			// kept unchanged.
			if (!this.PasswordOk)
			{
				return;
			}
			//****************************** mod txtFileComments.Text  start *****************************************
			this.txtFileComments.Text = this._fileslist[row].FileName;
			//****************************** mod txtFileComments.Text end *****************************************
			//****************************** mod to class variables for DataStoreTest app start **************************************
			this._moduleSelection = new TypedDataSets.MultiModuleData.ModulesSelectDataTable();
			((System.Data.DataTable)this._moduleSelection).Merge(this.moduleSelection);
			// Indexes _filesData by the grid row, which depends on the aligned order built in
			// LoadSpreadFormFilePath.
			this._selectedFileData = this._filesData[row];
			//****************************** mod to class variables for DataStoreTest app end **************************************
		}


		/// <summary>
		/// Left empty so that entering a cell does nothing. Selection is handled in
		/// sprFiles_CellClick.
		/// </summary>
		protected override void sprFiles_EnterCell(object sender, FarPoint.Win.Spread.EnterCellEventArgs e)
		{
		}

		protected override void sprFiles_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
		{
			//****************** Console.WriteLine start **************************
			Console.WriteLine("Enter Cell File 1 row is " + e.Row.ToString());
			//****************** Console.WriteLine end **************************

			//****************************** mod to class variables for DataStoreTest app start *****************************************
			this.CompFileControl = CompFileCtrl.One;
			//****************************** mod to class variables for DataStoreTest app end *****************************************
			this.sprFiles_Sheet1.SetActiveCell(e.Row, 0);
			// Repaints every cell: the clicked row turns light blue (175, 215, 255) and all other
			// rows turn white.
			for (int i = 0; i < this.sprFiles_Sheet1.Rows.Count; i++)
			{
				for (int j = 0; j < this.sprFiles_Sheet1.ColumnCount; j++)
				{
					if (i == e.Row)
					{
						this.sprFiles_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.FromArgb(175, 215, 255);
					}
					else
					{
						this.sprFiles_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.White;
					}
				}
			}
			this.sprFiles.Update();
			// The base handler runs only after CompFileControl is set and the highlight is drawn.
			base.sprFiles_CellClick(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The three sizer labels are created invisible at 400x20, 100x20 and 50x20.
		/// AutoScaleMode.Font rescales them with the font, and LoadSpreadFormFilePath reads the
		/// resulting sizes.
		/// </summary>
		private void InitializeComponent()
		{
			FarPoint.Win.Spread.CellType.CornerRenderer cornerRenderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
			FarPoint.Win.Spread.CellType.ColumnHeaderRenderer columnHeaderRenderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
			this.label1 = new System.Windows.Forms.Label();
			this.col400h20sizer = new System.Windows.Forms.Label();
			this.col100sizer = new System.Windows.Forms.Label();
			this.col50sizer = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this.sprFiles).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.sprFiles_Sheet1).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			base.SuspendLayout();
			this.txtFilePath.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top);
			this.txtFilePath.Location = new System.Drawing.Point(6, 3);
			this.txtFilePath.Size = new System.Drawing.Size(360, 20);
			this.btnBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top);
			this.btnBrowse.Location = new System.Drawing.Point(377, 3);
			this.sprFiles.HorizontalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
			this.sprFiles.HorizontalScrollBar.Name = "";
			this.sprFiles.HorizontalScrollBar.Renderer = null;
			this.sprFiles.HorizontalScrollBar.TabIndex = 2;
			this.sprFiles.Location = new System.Drawing.Point(3, 44);
			this.sprFiles.Size = new System.Drawing.Size(399, 132);
			this.sprFiles.VerticalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
			this.sprFiles.VerticalScrollBar.Name = "";
			this.sprFiles.VerticalScrollBar.Renderer = null;
			this.sprFiles.VerticalScrollBar.TabIndex = 3;
			this.sprFiles.SetActiveViewport(0, -1, -1);
			this.sprFiles_Sheet1.SheetName = "Sheet1";
			this.sprFiles_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
			this.sprFiles_Sheet1.ColumnCount = 0;
			this.sprFiles_Sheet1.RowCount = 0;
			this.sprFiles_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
			this.sprFiles_Sheet1.ColumnHeader.DefaultStyle.NoteIndicatorColor = System.Drawing.Color.Red;
			this.sprFiles_Sheet1.ColumnHeader.DefaultStyle.Parent = "ColumnHeaderEnhanced";
			this.sprFiles_Sheet1.ColumnHeader.DefaultStyle.Renderer = columnHeaderRenderer;
			this.sprFiles_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
			this.sprFiles_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
			this.sprFiles_Sheet1.ColumnHeader.Visible = false;
			this.sprFiles_Sheet1.RowHeader.Columns.Default.Resizable = false;
			this.sprFiles_Sheet1.RowHeader.Visible = false;
			this.sprFiles_Sheet1.SheetCornerStyle.NoteIndicatorColor = System.Drawing.Color.Red;
			this.sprFiles_Sheet1.SheetCornerStyle.Parent = "CornerEnhanced";
			this.sprFiles_Sheet1.SheetCornerStyle.Renderer = cornerRenderer;
			this.sprFiles_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
			this.txtFileComments.Location = new System.Drawing.Point(3, 182);
			this.txtFileComments.Size = new System.Drawing.Size(396, 20);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.col400h20sizer);
			this.panel1.Controls.Add(this.col100sizer);
			this.panel1.Controls.Add(this.col50sizer);
			this.panel1.Location = new System.Drawing.Point(2, 10);
			this.panel1.Size = new System.Drawing.Size(412, 212);
			this.panel1.Controls.SetChildIndex(this.col50sizer, 0);
			this.panel1.Controls.SetChildIndex(this.col100sizer, 0);
			this.panel1.Controls.SetChildIndex(this.col400h20sizer, 0);
			this.panel1.Controls.SetChildIndex(this.txtFileComments, 0);
			this.panel1.Controls.SetChildIndex(this.btnBrowse, 0);
			this.panel1.Controls.SetChildIndex(this.lblName, 0);
			this.panel1.Controls.SetChildIndex(this.lblNumMods, 0);
			this.panel1.Controls.SetChildIndex(this.lblDate, 0);
			this.panel1.Controls.SetChildIndex(this.lblUser, 0);
			this.panel1.Controls.SetChildIndex(this.lblFileName, 0);
			this.panel1.Controls.SetChildIndex(this.lblCmtPrompt, 0);
			this.panel1.Controls.SetChildIndex(this.sprFiles, 0);
			this.panel1.Controls.SetChildIndex(this.label1, 0);
			this.panel1.Controls.SetChildIndex(this.txtFilePath, 0);
			this.panel1.Controls.SetChildIndex(this.lblPathPrompt, 0);

			this.panel2.Size = new System.Drawing.Size(412, 10);
			this.lblheader.Size = new System.Drawing.Size(86, 13);
			this.lblheader.Text = "Compare Files";
			this.lblheader.Visible = false;
			this.lblCmtPrompt.Location = new System.Drawing.Point(8, 229);
			this.lblCmtPrompt.Visible = false;
			this.lblPathPrompt.Visible = false;
			this.lblName.Location = new System.Drawing.Point(477, 44);
			this.lblName.Visible = false;
			this.lblFileName.Location = new System.Drawing.Point(3, 44);
			this.lblFileName.Visible = false;
			this.lblNumMods.Location = new System.Drawing.Point(663, 44);
			this.lblNumMods.Visible = false;
			this.lblDate.Location = new System.Drawing.Point(597, 44);
			this.lblDate.Visible = false;
			this.lblUser.Location = new System.Drawing.Point(539, 44);
			this.lblUser.Visible = false;
			columnHeaderRenderer.Name = "columnHeaderRenderer3";
			columnHeaderRenderer.TextRotationAngle = 0.0;
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.Location = new System.Drawing.Point(8, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(99, 13);
			this.label1.TabIndex = 33;
			this.label1.Text = "Choose the first file:";
			this.col400h20sizer.Location = new System.Drawing.Point(10, 109);
			this.col400h20sizer.Name = "col400h20sizer";
			this.col400h20sizer.Size = new System.Drawing.Size(400, 20);
			this.col400h20sizer.TabIndex = 34;
			this.col400h20sizer.Text = "label2";
			this.col400h20sizer.Visible = false;
			this.col100sizer.Location = new System.Drawing.Point(12, 129);
			this.col100sizer.Name = "col100sizer";
			this.col100sizer.Size = new System.Drawing.Size(100, 20);
			this.col100sizer.TabIndex = 35;
			this.col100sizer.Text = "label2";
			this.col100sizer.Visible = false;
			this.col50sizer.Location = new System.Drawing.Point(12, 149);
			this.col50sizer.Name = "col50sizer";
			this.col50sizer.Size = new System.Drawing.Size(50, 20);
			this.col50sizer.TabIndex = 36;
			this.col50sizer.Text = "label2";
			this.col50sizer.Visible = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Name = "CompareFileListOneCtrl";
			base.Size = new System.Drawing.Size(414, 222);
			((System.ComponentModel.ISupportInitialize)this.sprFiles).EndInit();
			((System.ComponentModel.ISupportInitialize)this.sprFiles_Sheet1).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
