/*
 * Subclass of MultModuleSelectionCtrl that shows a grid of modules and lets the user choose common
 * modules to compare. The constructor hides the inherited jurisdiction combo, view-all box and
 * select button, and the designer code adds a Select All button and a View All checkbox.
 * FormatModGrid reads column widths from a shared object on _IC.MainFrm.SH.MatchWidths, creating
 * it if needed, and GridMods_ColumnWidthChanged writes the user's resized widths back into that
 * object. Choosing Select All or entering a cell clears the selections held by
 * _IC.CompareOneModuleSelect and _IC.CompareTwoModuleSelect, so only this control keeps a
 * selection.
 */
using System.Collections.Generic;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

namespace InterestNet
{
	public class CompareCommonModulesSelectCtrl : MultModuleSelectionCtrl
	{
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Public so the host can reach it; it starts checked, and this class reads its state
        /// nowhere but InitializeComponent.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBox1;

        public CompareCommonModulesSelectCtrl() : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The label moves to the top-left corner because the combo box beside it is hidden
			// below.
			this.lblJurs.Location = new System.Drawing.Point( 2, 2 );

			this.cmbJuris.Visible = false;
			this.chkViewAll.Visible = false;
			this.btnSelect.Visible = false;
        	// resize modules column so it displays all the module data
		    this.GridMods_Sheet1.Columns[ 2 ].Width = 100;
		}

		#region control properties
		
		/// <summary>
		/// Each Set...Width property reads or writes one fixed grid column, from 2 through 8; they
		/// change only the grid and leave MatchWidths untouched.
		/// </summary>
		public float SetJurWidth
		{
			get
			{
				return GridMods_Sheet1.Columns[ 2 ].Width;
			}
			set
			{
				GridMods_Sheet1.Columns[ 2 ].Width = value;
			}
		}

		public float SetTinWidth
		{
			get
			{
				return GridMods_Sheet1.Columns[ 3 ].Width;
			}
			set
			{
				GridMods_Sheet1.Columns[ 3 ].Width = value;
			}
		}

		public float SetTaxTypeWidth
		{
			get
			{
				return GridMods_Sheet1.Columns[ 4 ].Width;
			}
			set
			{
				GridMods_Sheet1.Columns[ 4 ].Width = value;
			}
		}

		public float SetPeriodWidth
		{
			get
			{
				return GridMods_Sheet1.Columns[ 5 ].Width;
			}
			set
			{
				GridMods_Sheet1.Columns[ 5 ].Width = value;
			}
		}

		public float SetDescriptionWidth
		{
			get
			{
				return GridMods_Sheet1.Columns[ 6 ].Width;
			}
			set
			{
				GridMods_Sheet1.Columns[ 6 ].Width = value;
			}
		}

		public float SetStatusWidth
		{
			get
			{
				return GridMods_Sheet1.Columns[ 7 ].Width;
			}
			set
			{
				GridMods_Sheet1.Columns[ 7 ].Width = value;
			}
		}

        // set gatt hot width may not need this as i have exposed the actual controls to the host
        public float SetGattHotWidth
        {
            get
            {
                return GridMods_Sheet1.Columns[8].Width;
            }
            set
            {
                GridMods_Sheet1.Columns[8].Width = value;
            }
        }

		/// <summary>
		/// The label on top of both the Jur lst and the mod lst
		/// </summary>
		public string UnlinkedLabel
		{
			get
			{
				return this.lblJurs.Text; 
			}
			// Any non-null value sets the same fixed text and the value itself is ignored; null
			// leaves the label unchanged.
			set
			{
				if ( value != null )
				{
					this.lblJurs.Text = "Choose common modules to compare:";
				}
			}
		}
		
		/// <summary>
		/// Modules previously selected
		/// </summary>
		public List<int> ModulesSelected
		{
			// Returns the base list itself, so callers that clear or add to it change this
			// control's selection list directly.
			get
			{
				return base.selectingMods;
			}
			set
			{
                base.selectingMods = value;
            }
		}

		#endregion

		private void btnSelectAll_Click ( object sender, System.EventArgs e )
        {
            // On an empty grid nothing happens, and the other two controls keep their selections.
            if ( this.GridMods_Sheet1.RowCount > 0 )
            {
                // A new model replaces the sheet's selection model, set to select whole rows
                // across multiple ranges. With 5 rows and 9 columns, SetSelection(0, 0, 5, 9)
                // covers rows 0 to 4 in full.
                DefaultSheetSelectionModel model = new DefaultSheetSelectionModel();
                model.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
                model.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
                this.GridMods_Sheet1.Models.Selection = model;
                model.SetSelection( 0, 0, this.GridMods_Sheet1.RowCount, this.GridMods_Sheet1.ColumnCount );
                System.Drawing.Color bgSel = this.GridMods_Sheet1.SelectionBackColor;

                // The list is rebuilt from column 0 of every row; the (int) cast throws
                // InvalidCastException if a cell holds anything other than a boxed int.
                base.selectingMods.Clear();
                foreach ( FarPoint.Win.Spread.Row row in this.GridMods_Sheet1.Rows )
                {
                    base.selectingMods.Add( ( int ) this.GridMods_Sheet1.Cells[ row.Index, 0 ].Value );
                }
                // clear one & two selections
                _IC.CompareOneModuleSelect.GridMods_Sheet1.ClearSelection();
                _IC.CompareOneModuleSelect.ModulesSelected.Clear();

                _IC.CompareTwoModuleSelect.GridMods_Sheet1.ClearSelection();
                _IC.CompareTwoModuleSelect.ModulesSelected.Clear();
            }
        }

		/// <summary>
		/// the algorithm that controls how to format the base control.
		/// </summary>
		protected override void FormatModGrid ()
		{
			// Created on first use so both the widths below and GridMods_ColumnWidthChanged have
			// an object to work with.
			if ( _IC.MainFrm.SH.MatchWidths == null )
			{
				_IC.MainFrm.SH.MatchWidths = new SystemSizingControl.CompareFilesMatch();
			}

			// Column 1 is hidden with zero width. Column 2 is zeroed and then made visible with
			// its stored width.
			GridMods_Sheet1.Columns[ 1 ].Width = 0;
			this.GridMods_Sheet1.Columns[ 2 ].Width = 0;

			GridMods_Sheet1.Columns[ 1 ].Visible = false;
            // The designer sets ColumnCount to 9, so this guard keeps index 9 from being used
            // unless more columns exist.
            if ( this.GridMods_Sheet1.ColumnCount > 9 )
            {
                this.GridMods_Sheet1.Columns[ 9 ].Visible = false;
            }
			this.GridMods_Sheet1.Columns[ 2 ].Visible = true;
			
			// These widths override the 100 set in the constructor, so each format restores what
			// the user last saved through the resize handler.
			GridMods_Sheet1.Columns[ 2 ].Width = _IC.MainFrm.SH.MatchWidths.Jur;		// 2
			GridMods_Sheet1.Columns[ 3 ].Width = _IC.MainFrm.SH.MatchWidths.TinWidth;	// 3
			GridMods_Sheet1.Columns[ 4 ].Width = _IC.MainFrm.SH.MatchWidths.TypeWidth;	// 4
			GridMods_Sheet1.Columns[ 5 ].Width = _IC.MainFrm.SH.MatchWidths.PrdWidth;	// 5
			GridMods_Sheet1.Columns[ 6 ].Width = _IC.MainFrm.SH.MatchWidths.DescWidth;	// 6
			GridMods_Sheet1.Columns[ 7 ].Width = _IC.MainFrm.SH.MatchWidths.SttWidth;	// 7
			GridMods_Sheet1.Columns[ 8 ].Width = _IC.MainFrm.SH.MatchWidths.GttWidth;	// 8
            
            // Columns 1 to 8 are locked against editing; column 0, which holds the module number,
            // is not included.
            GridMods_Sheet1.Columns[1].Locked = true;
			GridMods_Sheet1.Columns[ 2 ].Locked = true;
			GridMods_Sheet1.Columns[ 3 ].Locked = true;
			GridMods_Sheet1.Columns[ 4 ].Locked = true;
			GridMods_Sheet1.Columns[ 5 ].Locked = true;
			GridMods_Sheet1.Columns[ 6 ].Locked = true;
			GridMods_Sheet1.Columns[ 7 ].Locked = true;
			GridMods_Sheet1.Columns[ 8 ].Locked = true;

			// Column 5 is left out here and keeps the sheet's default alignment.
			GridMods_Sheet1.Columns[ 2 ].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[ 3 ].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[ 4 ].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[ 6 ].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[ 7 ].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[ 8 ].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[ 6 ].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            
			// Header and row heights are copied from the inherited sizer controls, so the grid
			// uses their sizes.
			GridMods_Sheet1.ColumnHeader.Rows[ 0 ].Height = this.RowHeader20sizer.Height;

			foreach ( FarPoint.Win.Spread.Row aRow in this.GridMods_Sheet1.Rows )
			{
				aRow.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
				aRow.Height = this.Row18sizer.Height;
			}
		}

        protected override void GridMods_ColumnWidthChanged ( object sender, ColumnWidthChangedEventArgs e )
		{
			// Only ext.FirstColumn is checked for each extent. For example, resizing column 3
			// stores Columns[3].Width in TinWidth, while changes to columns 0, 1 or above 8 are
			// not saved.
			for ( int i = 0; i < e.ColumnList.Count; i++ )
			{
				ColumnWidthChangeExtents ext = ( ColumnWidthChangeExtents ) e.ColumnList[ i ];
				if ( 2 == ext.FirstColumn )
				{
					_IC.MainFrm.SH.MatchWidths.Jur =
						this.GridMods_Sheet1.Columns[ ext.FirstColumn ].Width;
				}

				if ( 3 == ext.FirstColumn )
				{
					_IC.MainFrm.SH.MatchWidths.TinWidth =
						this.GridMods_Sheet1.Columns[ ext.FirstColumn ].Width;
				}

				if ( 4 == ext.FirstColumn )
				{
					_IC.MainFrm.SH.MatchWidths.TypeWidth =
						this.GridMods_Sheet1.Columns[ ext.FirstColumn ].Width;
				}
				if ( 5 == ext.FirstColumn )
				{
					_IC.MainFrm.SH.MatchWidths.PrdWidth =
						this.GridMods_Sheet1.Columns[ ext.FirstColumn ].Width;
				}
				if ( 6 == ext.FirstColumn )
				{
					_IC.MainFrm.SH.MatchWidths.DescWidth =
						this.GridMods_Sheet1.Columns[ ext.FirstColumn ].Width;
				}
				if ( 7 == ext.FirstColumn )
				{
					_IC.MainFrm.SH.MatchWidths.SttWidth =
						this.GridMods_Sheet1.Columns[ ext.FirstColumn ].Width;
				}
				if ( 8 == ext.FirstColumn )
				{
					_IC.MainFrm.SH.MatchWidths.GttWidth =
						this.GridMods_Sheet1.Columns[ ext.FirstColumn ].Width;
				}
			}
		}

		private void GridMods_EnterCell ( object sender, FarPoint.Win.Spread.EnterCellEventArgs e )
		{
            // Entering any cell clears the other two compare controls' grids and module lists.
            // This control's own selectingMods is not changed here.
            _IC.CompareOneModuleSelect.GridMods_Sheet1.ClearSelection();
            _IC.CompareOneModuleSelect.ModulesSelected.Clear();

            _IC.CompareTwoModuleSelect.GridMods_Sheet1.ClearSelection();
            _IC.CompareTwoModuleSelect.ModulesSelected.Clear();
        }

		#region Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed, and only when called with disposing true; the
			// base always runs afterward.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            FarPoint.Win.Spread.CellType.CornerRenderer cornerRenderer1 = new FarPoint.Win.Spread.CellType.CornerRenderer();
            FarPoint.Win.Spread.CellType.ColumnHeaderRenderer columnHeaderRenderer2 = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.btnSelectAll);
            this.panel1.Location = new System.Drawing.Point(5, 0);
            this.panel1.Size = new System.Drawing.Size(891, 25);
            this.panel1.Controls.SetChildIndex(this.btnSelectAll, 0);
            this.panel1.Controls.SetChildIndex(this.cmbJuris, 0);
            this.panel1.Controls.SetChildIndex(this.chkViewAll, 0);
            this.panel1.Controls.SetChildIndex(this.lblJurs, 0);
            this.panel1.Controls.SetChildIndex(this.checkBox1, 0);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(5, 218);
            this.panel2.Size = new System.Drawing.Size(891, 10);
            // 
            // GridMods.HorizontalScrollBar
            // 
            this.GridMods.HorizontalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.GridMods.HorizontalScrollBar.Name = "";
            this.GridMods.HorizontalScrollBar.Renderer = null;
            this.GridMods.HorizontalScrollBar.TabIndex = 2;
            // 
            // GridMods
            // 
            this.GridMods.Size = new System.Drawing.Size(891, 193);
            this.GridMods.VerticalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.GridMods.VerticalScrollBar.Name = "";
            this.GridMods.VerticalScrollBar.Renderer = null;
            this.GridMods.VerticalScrollBar.TabIndex = 3;
            this.GridMods.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.GridMods_EnterCell);
            this.GridMods.SetActiveViewport(0, -1, -1);
            // 
            // GridMods_Sheet1
            // 
            this.GridMods_Sheet1.SheetName = "Sheet1";
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            // Formulas and custom names must be loaded with R1C1 reference style
            this.GridMods_Sheet1.ColumnCount = 9;
            this.GridMods_Sheet1.RowCount = 0;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ModNo";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Sel";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Jurisdiction";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "TIN";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 4).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Tax Type";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 5).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Tax Period";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 6).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Additional Description";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "Status";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "GATT/LCU";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.Parent = "ColumnHeaderEnhanced";
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.Renderer = columnHeaderRenderer2;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.GridMods_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.GridMods_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.GridMods_Sheet1.RowHeader.Visible = false;
            this.GridMods_Sheet1.SheetCornerStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.GridMods_Sheet1.SheetCornerStyle.Parent = "CornerEnhanced";
            this.GridMods_Sheet1.SheetCornerStyle.Renderer = cornerRenderer1;
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel4.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            // 
            // columnHeaderRenderer2
            // 
            columnHeaderRenderer2.Name = "columnHeaderRenderer2";
            columnHeaderRenderer2.TextRotationAngle = 0D;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(271, 0);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(83, 23);
            this.btnSelectAll.TabIndex = 3;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(509, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(63, 17);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "View All";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // CompareCommonModulesSelectCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CompareCommonModulesSelectCtrl";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        private System.Windows.Forms.Button btnSelectAll;
		#endregion
    }
}
