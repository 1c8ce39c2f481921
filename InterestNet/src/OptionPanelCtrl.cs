using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// Shared frame of the option panels that open under a module screen and can float: a handle
    /// bar (pnlHandle) with the panel's heading, its buttons and the float/dock label (lblFloat),
    /// whose click raises floatdock. The panel's own controls fill the space below the bar.
    /// </summary>
    public class OptionPanelCtrl : UserControl
    {
        public event FloatDockDlgt floatdock;

        protected IntNetCtrls _IC;
        protected IntNetAppObj _ind;
        private ToolTip toolTip1;
        private int _buttonsLeft;

        public Panel pnlHandle;
        public Label lblHeading;
        public Label lblFloat;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }

        public OptionPanelCtrl()
        {
            _ind = IntNetAppObj.Instance;
            toolTip1 = new ToolTip();
            this.pnlHandle = new Panel();
            this.lblHeading = new Label();
            this.lblFloat = new Label();
            this.pnlHandle.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeading.Location = new Point(7, 7);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.TabIndex = 0;
            // 
            // lblFloat
            // 
            this.lblFloat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFloat.Font = new Font("Wingdings", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.lblFloat.Location = new Point(817, 4);
            this.lblFloat.Name = "lblFloat";
            this.lblFloat.Size = new Size(21, 19);
            this.lblFloat.TabIndex = 1;
            this.lblFloat.Text = Convert.ToChar(228).ToString();
            this.lblFloat.TextAlign = ContentAlignment.MiddleCenter;
            this.lblFloat.Click += new EventHandler(this.lblFloat_Click);
            this.lblFloat.MouseHover += new EventHandler(this.lblFloat_MouseHover);
            this.lblFloat.MouseLeave += new EventHandler(this.lblFloat_MouseLeave);
            this.toolTip1.SetToolTip(this.lblFloat, "Float/Dock");
            // 
            // pnlHandle
            // 
            this.pnlHandle.BorderStyle = BorderStyle.FixedSingle;
            this.pnlHandle.Controls.Add(this.lblFloat);
            this.pnlHandle.Controls.Add(this.lblHeading);
            this.pnlHandle.Dock = DockStyle.Top;
            this.pnlHandle.Location = new Point(0, 0);
            this.pnlHandle.Name = "pnlHandle";
            this.pnlHandle.Size = new Size(843, 30);
            this.pnlHandle.TabIndex = 0;
            // 
            // OptionPanelCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Silver;
            this.Controls.Add(this.pnlHandle);
            this.Name = "OptionPanelCtrl";
            this.Size = new Size(843, 160);
            this.pnlHandle.ResumeLayout(false);
            this.pnlHandle.PerformLayout();
            this.ResumeLayout(false);
            _buttonsLeft = 300;
            // Its own binding context lets the lists bind while the panel is not yet on a form.
            this.BindingContext = new BindingContext();
        }

        /// <summary>
        /// Puts the panel's own controls under the handle bar, filling the rest of the panel.
        /// </summary>
        protected void AddContent(Control content)
        {
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            content.BringToFront();
        }

        /// <summary>
        /// Adds an icon button to the handle bar, after the buttons added before it.
        /// </summary>
        protected Button AddButton(string name, Image image, string toolTip, EventHandler click)
        {
            Button b = new Button();
            b.Image = image;
            b.Location = new Point(_buttonsLeft, 1);
            b.Name = name;
            b.Size = new Size(26, 26);
            b.TabIndex = pnlHandle.Controls.Count;
            b.UseVisualStyleBackColor = true;
            b.Click += click;
            toolTip1.SetToolTip(b, toolTip);
            pnlHandle.Controls.Add(b);
            _buttonsLeft += 27;
            return b;
        }

        /// <summary>
        /// Shows a yyyymmdd date as a short date; 0 and other non-dates show as blank.
        /// </summary>
        protected static string DateText(int yyyymmdd)
        {
            DateTime d = DataUtil.IntDateToDateTime(yyyymmdd);
            return d == DateTime.MinValue ? "" : d.ToShortDateString();
        }

        /// <summary>
        /// Builds a plain list grid filling the space under the handle bar.
        /// </summary>
        protected FarPoint.Win.Spread.FpSpread AddGrid(string name, string[] headings, int[] widths)
        {
            FarPoint.Win.Spread.FpSpread grid = NewGrid(name, headings, widths);
            AddContent(grid);
            return grid;
        }

        /// <summary>
        /// A plain list grid: one sheet with the given column headings and widths, no row headers,
        /// every column locked.
        /// </summary>
        internal static FarPoint.Win.Spread.FpSpread NewGrid(string name, string[] headings, int[] widths)
        {
            FarPoint.Win.Spread.FpSpread grid = new FarPoint.Win.Spread.FpSpread();
            FarPoint.Win.Spread.SheetView sheet = new FarPoint.Win.Spread.SheetView();
            ((ISupportInitialize)grid).BeginInit();
            ((ISupportInitialize)sheet).BeginInit();
            grid.Name = name;
            grid.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            grid.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            grid.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { sheet });
            sheet.Reset();
            sheet.SheetName = "Sheet1";
            sheet.ColumnCount = headings.Length;
            sheet.RowCount = 0;
            sheet.RowHeader.Visible = false;
            sheet.GrayAreaBackColor = Color.White;
            for (int c = 0; c < headings.Length; c++)
            {
                sheet.ColumnHeader.Cells.Get(0, c).Value = headings[c];
                sheet.Columns.Get(c).Width = widths[c];
                sheet.Columns.Get(c).Locked = true;
            }
            ((ISupportInitialize)sheet).EndInit();
            ((ISupportInitialize)grid).EndInit();
            return grid;
        }

        /// <summary>
        /// Asked when the panel is left with unsaved changes: Yes saves, No drops the changes, and
        /// both pass on the control the user clicked to leave; Cancel keeps the panel open with its
        /// changes and marks it as holding unsaved work.
        /// </summary>
        protected void AskToSave(CancelEventArgs e, Control clicked, Action<Control> save, Action<Control> discard, Action cancelExit)
        {
            DialogResult dlg = DMICustomMessageBox.DMIMessageBox.Show(this, "Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dlg == DialogResult.Yes)
            {
                save(clicked);
            }
            else if (dlg == DialogResult.No)
            {
                discard(clicked);
            }
            else
            {
                cancelExit();
                e.Cancel = true;
                Focus();
            }
        }

        /// <summary>
        /// Leaving the panel is never blocked here; a panel that keeps unsaved work reports itself
        /// to its parent screen through its CancelExit event instead.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }

        private void lblFloat_Click(object sender, EventArgs e)
        {
            if (floatdock != null)
                floatdock();
        }

        private void lblFloat_MouseHover(object sender, EventArgs e) { this.Cursor = Cursors.Hand; }
        private void lblFloat_MouseLeave(object sender, EventArgs e) { this.Cursor = Cursors.Default; }
    }
}
