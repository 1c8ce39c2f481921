/*
 * Shows one jurisdiction's netting restrictions in an editable grid, with the module pairs those
 * restrictions produce in a second grid below it. LoadControls finds the jurisdiction code from
 * SelJur, sets up the grid's cell types and fills the restriction grid from RestrictedModRng. Each
 * grid row's Tag holds its DataRow, so cell edits are written straight back to that row. Every
 * edit, add or delete rebuilds ModPairs by crossing the modules that match each side of each
 * restriction. Save, cancel, report and close are passed to the host through events, and an
 * enabled Save button marks unsaved changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using InterestNetSingleton;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Netting restrictions of the selected jurisdiction. Each restriction (a RestrictedModRng
    /// row) names two module ranges of one group, each by taxpayer, tax type (0 any), tax period
    /// range (yyyymm, end 0 open) and module status (0 any); the modules of the two ranges form the
    /// module pairs listed below the restrictions and printed by the report. The restrictions are
    /// edited on a copy and handed to the host on Save.
    /// </summary>
    public class ModuleNettingRestrictionsCtrl : UserControl
    {
        /// <summary>
        /// leave is true when raised from the Close button's prompt, and false when raised from the
        /// Save or Cancel button or from the Validating prompt.
        /// </summary>
        public delegate void SaveModuleRestrictionDlgt(bool leave);
        public event SaveModuleRestrictionDlgt SaveModuleRestrictions;
        public delegate void CancelModuleRestrictionDlgt(bool leave);
        public event CancelModuleRestrictionDlgt CancelModuleRestrictions;
        /// <summary>
        /// Receives pnlOpt, the panel holding the View, Printer and PDF radio buttons.
        /// </summary>
        public delegate void RestrictedModulesReportDlgt(Control pnlOpt);
        public event RestrictedModulesReportDlgt RestrictedModulesReport;
        /// <summary>
        /// Raised when the user answers Cancel to the Validating prompt.
        /// </summary>
        public delegate void CancelExitDlgt(UserControl ctrl);
        public event CancelExitDlgt CancelExit;
        /// <summary>
        /// Raised only when Close is clicked with no unsaved changes.
        /// </summary>
        public delegate void CloseDlgt();
        public event CloseDlgt Close;

        // Restriction grid columns, in the order of the RestrictedModRng fields they edit.
        private static readonly string[] RngColumns = { "GroupNo", "Tin1", "Type1", "StartPer1", "EndPer1", "Status1", "Tin2", "Type2", "StartPer2", "EndPer2", "Status2" };

        private IntNetCtrls _IC;
        private readonly IntNetAppObj _ind = IntNetAppObj.Instance;
        private dsModule.ModuleDataTable _modules;
        private dsModule.RestrictedModRngDataTable _restrictedModRng;
        /// <summary>
        /// Emptied and refilled in place by BuildModPairs, so the ModPairs property keeps returning
        /// the same table object.
        /// </summary>
        private RestrictedModuleData.ModPairs_DataTable _modPairs = new RestrictedModuleData.ModPairs_DataTable();
        /// <summary>
        /// Jurisdiction code used to filter both the restriction rows and the modules.
        /// </summary>
        private int _jurCD;
        /// <summary>
        /// Set while ShowRestrictions writes cells, so that grdRestrict_Change ignores those
        /// writes.
        /// </summary>
        private bool _loading;

        public ModuleNettingRestrictionsCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            // Prompts to save pending edits when focus leaves the control.
            Validating += new CancelEventHandler(ModuleNettingRestrictionsCtrl_Validating);
        }

        /// <summary>
        /// Name of the jurisdiction whose restrictions are shown.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelJur { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsModule.ModuleDataTable Modules
        {
            get { return _modules; }
            set { _modules = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsModule.RestrictedModRngDataTable RestrictedModRng
        {
            get { return _restrictedModRng; }
            set { _restrictedModRng = value; }
        }

        /// <summary>
        /// The module pairs the restrictions of the jurisdiction make.
        /// </summary>
        public RestrictedModuleData.ModPairs_DataTable ModPairs
        {
            get { return _modPairs; }
        }

        /// <summary>
        /// Shows the restrictions of SelJur from RestrictedModRng and the pairs they make.
        /// </summary>
        public void LoadControls(IntNetCtrls IC)
        {
            _IC = IC;
            // The jurisdiction is matched by description. If nothing matches, code 1 is used.
            JurInt.JurisDefRow jur = _ind.JurInt.JurisDef.FirstOrDefault(j => j.sDesc == SelJur);
            _jurCD = jur == null ? 1 : jur.JurCD;
            lblTitle.Text = "Module Netting Restrictions - " + SelJur;
            // Modules and RestrictedModRng must already be set, because SetCellTypes and
            // ShowRestrictions read them directly.
            SetCellTypes();
            ShowRestrictions();
            // Freshly loaded data counts as unchanged.
            btnSave.Enabled = false;
        }

        private void SetCellTypes()
        {
            SheetView sheet = grdRestrict.ActiveSheet;
            // The taxpayer list comes from the non-deleted modules of every jurisdiction, not only
            // _jurCD. Values are distinct and sorted.
            string[] tins = _modules.Where(m => m.RowState != DataRowState.Deleted).Select(m => m.IDNo).Distinct().OrderBy(s => s).ToArray();
            ComboBoxCellType tin = new ComboBoxCellType();
            tin.Items = tins;
            // Editable lets the user type a taxpayer that is not in the list.
            tin.Editable = true;
            StaticINData.TaxTypeRow[] types = _ind.StaticINData.TaxType.OrderBy(t => t.sDesc).ToArray();
            // The cell shows the description but stores the code. "Any" stores 0, which
            // RangeModules treats as no filter.
            ComboBoxCellType type = CodeCombo(new[] { "Any" }.Concat(types.Select(t => t.sDesc)).ToArray(),
                new[] { "0" }.Concat(types.Select(t => t.TaxType.ToString())).ToArray());
            StaticINData.ModStatusRow[] stats = _ind.StaticINData.ModStatus.OrderBy(s => s.ModStat).ToArray();
            ComboBoxCellType status = CodeCombo(new[] { "Any" }.Concat(stats.Select(s => s.StatDesc)).ToArray(),
                new[] { "0" }.Concat(stats.Select(s => s.ModStat.ToString())).ToArray());
            // Whole numbers from 0 to 999999 cover the group number and yyyymm periods, such as
            // 201903.
            NumberCellType number = new NumberCellType();
            number.DecimalPlaces = 0;
            number.MinimumValue = 0;
            number.MaximumValue = 999999;
            sheet.Columns.Get(0).CellType = number;
            // Columns 1-5 edit side 1 and columns 6-10 edit side 2, so each side is offset by 5;
            // for example, Tin2 is column 1 + 5 = 6.
            for (int side = 0; side < 2; side++)
            {
                sheet.Columns.Get(1 + side * 5).CellType = tin;
                sheet.Columns.Get(2 + side * 5).CellType = type;
                sheet.Columns.Get(3 + side * 5).CellType = number;
                sheet.Columns.Get(4 + side * 5).CellType = number;
                sheet.Columns.Get(5 + side * 5).CellType = status;
            }
        }

        /// <summary>
        /// EditorValue.ItemData makes the cell's value the code string, which grdRestrict_Change
        /// parses to an int.
        /// </summary>
        private static ComboBoxCellType CodeCombo(string[] items, string[] codes)
        {
            ComboBoxCellType c = new ComboBoxCellType();
            c.Items = items;
            c.ItemData = codes;
            c.EditorValue = EditorValue.ItemData;
            return c;
        }

        /// <summary>
        /// Rows of this jurisdiction in current state, sorted by GroupNo. Deleted rows drop out
        /// here, and both grids are built from this same list.
        /// </summary>
        private DataRow[] JurRows()
        {
            return _restrictedModRng.Select("JurCD = " + _jurCD, "GroupNo", DataViewRowState.CurrentRows);
        }

        /// <summary>
        /// Rebuilds the whole restriction grid, then the pairs.
        /// </summary>
        private void ShowRestrictions()
        {
            _loading = true;
            SheetView sheet = grdRestrict.ActiveSheet;
            DataRow[] rows = JurRows();
            sheet.RowCount = rows.Length;
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 0; c < RngColumns.Length; c++)
                    sheet.Cells[r, c].Value = Convert.ToString(rows[r][RngColumns[c]]);
                sheet.Rows.Get(r).Tag = rows[r];
            }
            _loading = false;
            // Runs after _loading is cleared; BuildModPairs writes only to grdPairs.
            BuildModPairs();
        }

        /// <summary>
        /// side is 1 or 2 and selects the field suffix. Periods compare as year*100+month: a module
        /// of 2019/03 gives 201903, which passes StartPer 201901 with EndPer 0 (open). Start 0
        /// admits every period. The taxpayer is trimmed but matched exactly. The query is lazy, so
        /// it is re-run each time it is enumerated.
        /// </summary>
        private IEnumerable<dsModule.ModuleRow> RangeModules(DataRow rng, int side)
        {
            string tin = rng["Tin" + side].ToString().Trim();
            int type = Convert.ToInt32(rng["Type" + side]);
            int start = Convert.ToInt32(rng["StartPer" + side]);
            int end = Convert.ToInt32(rng["EndPer" + side]);
            int status = Convert.ToInt32(rng["Status" + side]);
            return _modules.Where(m => m.RowState != DataRowState.Deleted && m.JurCD == _jurCD && m.IDNo == tin
                && (type == 0 || m.TaxType == type)
                && m.TaxYear * 100 + m.TaxMonth >= start && (end == 0 || m.TaxYear * 100 + m.TaxMonth <= end)
                && (status == 0 || m.ModStatus == status));
        }

        /// <summary>
        /// Pairs every module of the first range of a restriction with every module of its second
        /// range.
        /// </summary>
        private void BuildModPairs()
        {
            // Each restriction adds one row per combination: 3 matching modules on side 1 and 2 on
            // side 2 give 6 pairs.
            _modPairs.Clear();
            foreach (DataRow rng in JurRows())
            {
                foreach (dsModule.ModuleRow m1 in RangeModules(rng, 1))
                {
                    foreach (dsModule.ModuleRow m2 in RangeModules(rng, 2))
                    {
                        // Arguments follow the grdPairs header order, and "<-->" fills its
                        // unlabeled separator column.
                        _modPairs.AddModPairs_Row(m1.IDNo, m2.IDNo, rng["GroupNo"].ToString(), m1.ModNo.ToString(), TypeDesc(m1.TaxType), Period(m1), StatusDesc(m1.ModStatus),
                            "<-->", m2.ModNo.ToString(), TypeDesc(m2.TaxType), Period(m2), StatusDesc(m2.ModStatus));
                    }
                }
            }
            // Leaves every pair row Unchanged.
            _modPairs.AcceptChanges();
            SheetView sheet = grdPairs.ActiveSheet;
            sheet.RowCount = _modPairs.Count;
            for (int r = 0; r < _modPairs.Count; r++)
            {
                // Cells are copied by column position, so grdPairs' column order must match the
                // table's.
                for (int c = 0; c < _modPairs.Columns.Count; c++)
                    sheet.Cells[r, c].Value = _modPairs.Rows[r][c];
            }
        }

        /// <summary>
        /// Falls back to the bare number when the tax type is unknown.
        /// </summary>
        private string TypeDesc(int taxType)
        {
            StaticINData.TaxTypeRow t = _ind.StaticINData.TaxType.FirstOrDefault(r => r.TaxType == taxType);
            return t == null ? taxType.ToString() : t.sDesc;
        }

        private string StatusDesc(int status)
        {
            StaticINData.ModStatusRow s = _ind.StaticINData.ModStatus.FindByModStat(status);
            return s == null ? status.ToString() : s.StatDesc;
        }

        /// <summary>
        /// For example, year 2019 and month 3 give "2019/03".
        /// </summary>
        private static string Period(dsModule.ModuleRow m)
        {
            return m.TaxYear.ToString().PadLeft(4, '0') + "/" + m.TaxMonth.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// e.Column indexes RngColumns, because the grid columns follow the same field order.
        /// </summary>
        private void grdRestrict_Change(object sender, ChangeEventArgs e)
        {
            if (_loading)
                return;
            SheetView sheet = grdRestrict.ActiveSheet;
            DataRow row = (DataRow)sheet.Rows.Get(e.Row).Tag;
            object value = sheet.Cells[e.Row, e.Column].Value;
            if (e.Column == 1 || e.Column == 6)
            {
                // Columns 1 and 6 hold taxpayer text, which is stored trimmed, with null stored as
                // "".
                row[RngColumns[e.Column]] = value == null ? "" : value.ToString().Trim();
            }
            else
            {
                int n;
                // If parsing fails, n is 0, so blank or non-numeric input is stored as 0 (any type
                // or status, no start, open end).
                int.TryParse(Convert.ToString(value), out n);
                row[RngColumns[e.Column]] = n;
            }
            // Marks unsaved changes and refreshes the pairs for the edited restriction.
            btnSave.Enabled = true;
            BuildModPairs();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            dsModule.RestrictedModRngRow row = _restrictedModRng.NewRestrictedModRngRow();
            DataRow[] rows = JurRows();
            // The new group is one past the highest in this jurisdiction: groups 1, 2 and 4 give
            // 5, and no groups give 1.
            row.GroupNo = rows.Length == 0 ? 1 : rows.Max(r => (int)r["GroupNo"]) + 1;
            row.Tin1 = "";
            // 0 means any type and status, no lower period bound and an open end.
            row.Type1 = 0;
            row.StartPer1 = 0;
            row.EndPer1 = 0;
            row.Status1 = 0;
            row.Tin2 = "";
            row.Type2 = 0;
            row.StartPer2 = 0;
            row.EndPer2 = 0;
            row.Status2 = 0;
            row.JurCD = _jurCD;
            _restrictedModRng.AddRestrictedModRngRow(row);
            // The grid is redrawn from JurRows, so the new row appears in GroupNo order.
            ShowRestrictions();
            btnSave.Enabled = true;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            SheetView sheet = grdRestrict.ActiveSheet;
            // Does nothing when no grid row is active.
            if (sheet.ActiveRowIndex < 0 || sheet.ActiveRowIndex >= sheet.RowCount)
                return;
            ((DataRow)sheet.Rows.Get(sheet.ActiveRowIndex).Tag).Delete();
            ShowRestrictions();
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Changes are accepted here only when staying on the screen, after the handler has run.
        /// When leaving, the row states are left as they are.
        /// </summary>
        private void Save(bool leave)
        {
            btnSave.Enabled = false;
            if (SaveModuleRestrictions != null)
                SaveModuleRestrictions(leave);
            if (!leave)
                _restrictedModRng.AcceptChanges();
        }

        /// <summary>
        /// Only disables Save and raises the event. The table is not rolled back here.
        /// </summary>
        private void Cancel(bool leave)
        {
            btnSave.Enabled = false;
            if (CancelModuleRestrictions != null)
                CancelModuleRestrictions(leave);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Save(false);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel(false);
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            if (RestrictedModulesReport != null)
                RestrictedModulesReport(pnlOpt);
        }

        /// <summary>
        /// With unsaved changes, Yes saves and No cancels, both with leave=true, while Cancel keeps
        /// the screen. Close is not raised in any of these three cases.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (btnSave.Enabled)
            {
                DialogResult dlg = DMICustomMessageBox.DMIMessageBox.Show(this, "Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlg == DialogResult.Yes)
                    Save(true);
                else if (dlg == DialogResult.No)
                    Cancel(true);
                return;
            }
            if (Close != null)
                Close();
        }

        private void ModuleNettingRestrictionsCtrl_Validating(object sender, CancelEventArgs e)
        {
            if (!btnSave.Enabled)
                return;
            // Yes and No keep the user on the screen (leave=false).
            DialogResult dlg = DMICustomMessageBox.DMIMessageBox.Show(this, "Save changes to the netting restrictions?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dlg == DialogResult.Yes)
                Save(false);
            else if (dlg == DialogResult.No)
                Cancel(false);
            else
            {
                if (CancelExit != null)
                    CancelExit(this);
                e.Cancel = true;
                Focus();
            }
        }

        /// <summary>
        /// Leaving is never blocked here; a Cancel reports the control to its parent screen.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // Runs after base.OnValidating has raised Validating, so it overrides the e.Cancel
            // that the handler set.
            e.Cancel = false;
        }

        private System.ComponentModel.IContainer components = null;
        private Panel pnlHead;
        private Label lblTitle;
        private Button btnAdd, btnDelete, btnSave, btnCancel, btnReport, btnClose;
        private Panel pnlOpt;
        private RadioButton rdoView, rdoPrint, rdoPDF;
        private FpSpread grdRestrict;
        private FpSpread grdPairs;
        private Splitter splitter1;
        private ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added fill-first and header-last because WinForms docks the last-added
        /// control first. This stacks the header, restriction grid and splitter from the top and
        /// leaves the rest to the pair grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.pnlHead = new Panel();
            this.lblTitle = new Label();
            this.pnlOpt = new Panel();
            this.rdoView = new RadioButton();
            this.rdoPrint = new RadioButton();
            this.rdoPDF = new RadioButton();
            this.grdRestrict = OptionPanelCtrl.NewGrid("grdRestrict", new[] { "Group", "Taxpayer 1", "Type 1", "Start 1", "End 1", "Status 1", "Taxpayer 2", "Type 2", "Start 2", "End 2", "Status 2" },
                new[] { 45, 90, 120, 55, 55, 90, 90, 120, 55, 55, 90 });
            this.grdPairs = OptionPanelCtrl.NewGrid("grdPairs", new[] { "Taxpayer 1", "Taxpayer 2", "Group", "Module 1", "Type 1", "Period 1", "Status 1", "", "Module 2", "Type 2", "Period 2", "Status 2" },
                new[] { 90, 90, 45, 55, 110, 60, 90, 40, 55, 110, 60, 90 });
            this.splitter1 = new Splitter();
            this.pnlHead.SuspendLayout();
            this.pnlOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new Point(7, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Module Netting Restrictions";
            // 
            // buttons
            // 
            this.btnAdd = NewButton("btnAdd", global::InterestNet.Properties.Resources.add, "Add Restriction", 330, new EventHandler(this.btnAdd_Click));
            this.btnDelete = NewButton("btnDelete", global::InterestNet.Properties.Resources.delete, "Delete Restriction", 357, new EventHandler(this.btnDelete_Click));
            this.btnSave = NewButton("btnSave", global::InterestNet.Properties.Resources.SaveBlue, "Save", 384, new EventHandler(this.btnSave_Click));
            this.btnCancel = NewButton("btnCancel", global::InterestNet.Properties.Resources.CancelSave, "Cancel Changes", 411, new EventHandler(this.btnCancel_Click));
            this.btnReport = NewButton("btnReport", global::InterestNet.Properties.Resources.printer, "Restricted Modules Report", 438, new EventHandler(this.btnReport_Click));
            this.btnClose = NewButton("btnClose", global::InterestNet.Properties.Resources.buttonClose2, "Close", 465, new EventHandler(this.btnClose_Click));
            this.btnSave.Enabled = false;
            // 
            // pnlOpt
            // 
            this.rdoView.AutoSize = true;
            this.rdoView.Checked = true;
            this.rdoView.Location = new Point(3, 6);
            this.rdoView.Name = "rdoView";
            this.rdoView.TabStop = true;
            this.rdoView.Text = "View";
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new Point(57, 6);
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.Text = "Printer";
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new Point(118, 6);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Text = "PDF";
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Location = new Point(500, 1);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new Size(178, 28);
            // 
            // pnlHead
            // 
            this.pnlHead.BorderStyle = BorderStyle.FixedSingle;
            this.pnlHead.Controls.AddRange(new Control[] { this.lblTitle, this.btnAdd, this.btnDelete, this.btnSave, this.btnCancel, this.btnReport, this.btnClose, this.pnlOpt });
            this.pnlHead.Dock = DockStyle.Top;
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.Size = new Size(843, 32);
            // 
            // grids
            // 
            this.grdRestrict.ActiveSheet.Columns.Get(0).Locked = false;
            for (int c = 1; c < 11; c++)
                this.grdRestrict.ActiveSheet.Columns.Get(c).Locked = false;
            this.grdRestrict.Dock = DockStyle.Top;
            this.grdRestrict.Size = new Size(843, 200);
            this.grdRestrict.Change += new ChangeEventHandler(this.grdRestrict_Change);
            this.splitter1.BackColor = Color.FromArgb(17, 57, 117);
            this.splitter1.BorderStyle = BorderStyle.Fixed3D;
            this.splitter1.Dock = DockStyle.Top;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(843, 6);
            this.grdPairs.Dock = DockStyle.Fill;
            // 
            // ModuleNettingRestrictionsCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grdPairs);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.grdRestrict);
            this.Controls.Add(this.pnlHead);
            this.Name = "ModuleNettingRestrictionsCtrl";
            this.Size = new Size(843, 450);
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.pnlHead.ResumeLayout(false);
            this.pnlHead.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Makes a 26x26 button at the given left edge of the header's top row, with its tooltip
        /// and click handler.
        /// </summary>
        private Button NewButton(string name, Image image, string tip, int left, EventHandler click)
        {
            Button b = new Button();
            b.Image = image;
            b.Location = new Point(left, 1);
            b.Name = name;
            b.Size = new Size(26, 26);
            b.UseVisualStyleBackColor = true;
            b.Click += click;
            this.toolTip1.SetToolTip(b, tip);
            return b;
        }
    }
}
