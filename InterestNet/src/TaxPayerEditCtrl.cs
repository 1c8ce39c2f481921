/*
 * Lets the user rename, add and delete taxpayers of the open file. LoadControl copies the file's
 * TIN table into _tin and ShowTINs paints the copy's remaining rows. The grid, add and delete
 * handlers change only that copy, and the Save button's enabled state doubles as the dirty flag.
 * SaveTINs merges the copy into the live table, writes both datasets to the data file and then
 * raises saveModuleEdit. AskOnClose, called from the hosting form's FormClosing, offers the same
 * save when the dialog closes with edits pending.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Edits the taxpayers (TIN table) of the open file: names can be changed, taxpayers added,
    /// and a taxpayer no module uses deleted. The edits are made on a copy and written to the file
    /// on Save, after which saveModuleEdit lets the host refresh its screens.
    /// </summary>
    public class TaxPayerEditCtrl : OptionPanelCtrl
    {
        public delegate void CancelExitDlgt(UserControl ctrl);
        public event CancelExitDlgt CancelExit;
        public delegate void SaveModuleEditDlgt();
        public event SaveModuleEditDlgt saveModuleEdit;

        /// <summary>
        /// Grid column indexes: ID in column 0, name in column 1.
        /// </summary>
        private const int cIDNo = 0, cName = 1;

        /// <summary>
        /// Working copy of the file's TIN table; every edit lands here until SaveTINs merges it
        /// back.
        /// </summary>
        private dsModule.TINDataTable _tin;
        private FpSpread grdTIN;
        private Button btnSave;
        /// <summary>
        /// Set while ShowTINs writes cells, so grdTIN_Change ignores those programmatic changes.
        /// </summary>
        private bool _loading;

        public TaxPayerEditCtrl()
        {
            InitializeComponent();
            lblHeading.Text = "Edit Taxpayers";
            lblFloat.Visible = false;
            btnSave = AddButton("btnSave", Properties.Resources.SaveBlue, "Save", new EventHandler(btnSave_Click));
            AddButton("btnCancel", Properties.Resources.CancelSave, "Cancel/Close", new EventHandler(btnCancel_Click));
            AddButton("btnDelete", Properties.Resources.delete, "Delete Taxpayer", new EventHandler(btnDelete_Click));
            grdTIN = AddGrid("grdTIN", new[] { "Taxpayer ID", "Taxpayer Name" }, new[] { 150, 450 });
            // Only names are editable in the grid; IDs come and go through the add panel and the
            // Delete button.
            grdTIN.ActiveSheet.Columns.Get(cName).Locked = false;
            grdTIN.Change += new ChangeEventHandler(grdTIN_Change);
            btnSave.Enabled = false;
        }

        /// <summary>
        /// True while edits are not saved.
        /// </summary>
        public bool UnsavedChanges
        {
            // Save's enabled state is the dirty flag: every edit sets it, and a successful save or
            // a cancel clears it.
            get { return btnSave.Enabled; }
        }

        /// <summary>
        /// Loads the taxpayers of the open file.
        /// </summary>
        public void LoadControl()
        {
            // Working on a copy leaves the live table untouched when the user cancels.
            _tin = (dsModule.TINDataTable)_IC.DMIModule.TIN.Copy();
            ShowTINs();
            // Cleared after painting, since a fresh copy has nothing to save.
            btnSave.Enabled = false;
        }

        private void ShowTINs()
        {
            _loading = true;
            SheetView sheet = grdTIN.ActiveSheet;
            // Deleted rows are skipped because reading their fields throws. Rows are sorted by ID,
            // so a newly added taxpayer shows in its sorted place rather than at the end.
            dsModule.TINRow[] rows = _tin.Where(r => r.RowState != DataRowState.Deleted).OrderBy(r => r.IDNo).ToArray();
            sheet.RowCount = rows.Length;
            for (int i = 0; i < rows.Length; i++)
            {
                sheet.Cells[i, cIDNo].Value = rows[i].IDNo;
                sheet.Cells[i, cName].Value = rows[i].TPName;
            }
            _loading = false;
        }

        private void grdTIN_Change(object sender, ChangeEventArgs e)
        {
            if (_loading || e.Column != cName)
                return;
            SheetView sheet = grdTIN.ActiveSheet;
            // The row is found by the ID in the same grid row, not by grid index, because the grid
            // is sorted and need not match the table order.
            dsModule.TINRow r = _tin.FindByIDNo(Convert.ToString(sheet.Cells[e.Row, cIDNo].Value));
            if (r == null)
                return;
            r.TPName = Convert.ToString(sheet.Cells[e.Row, cName].Value).Trim();
            btnSave.Enabled = true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string id = txtIDNo.Text.Trim();
            string name = txtName.Text.Trim();
            if (id.Length == 0 || name.Length == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Enter both the taxpayer ID and the taxpayer name.", "Add Taxpayer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A duplicate ID is refused with a message here rather than left to the table's key
            // when the row is added.
            if (_tin.FindByIDNo(id) != null)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Taxpayer ID " + id + " already exists.", "Add Taxpayer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            dsModule.TINRow r = _tin.NewTINRow();
            r.IDNo = id;
            r.TPName = name;
            r.UserAdded = 1;
            _tin.AddTINRow(r);
            txtIDNo.Text = "";
            txtName.Text = "";
            // Repaint so the new row appears in ID order.
            ShowTINs();
            btnSave.Enabled = true;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            SheetView sheet = grdTIN.ActiveSheet;
            // An active index of -1, or one past the last row, means nothing is selected to
            // delete.
            if (sheet.ActiveRowIndex < 0 || sheet.ActiveRowIndex >= sheet.RowCount)
                return;
            string id = Convert.ToString(sheet.Cells[sheet.ActiveRowIndex, cIDNo].Value);
            // A taxpayer still referenced by a current Module row is kept. Quotes in the ID are
            // doubled for the filter expression, so ab'c becomes 'ab''c'.
            if (_IC.DMIModule.Module.Select("IDNo = '" + id.Replace("'", "''") + "'", "", DataViewRowState.CurrentRows).Length > 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Taxpayer " + id + " is used by modules of this file and cannot be deleted.", "Delete Taxpayer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Delete on a row added this session removes it outright. On a loaded row it marks the
            // row Deleted, so the merge carries the deletion to the file.
            _tin.FindByIDNo(id).Delete();
            ShowTINs();
            btnSave.Enabled = true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveTINs())
                CloseForm();
        }

        /// <summary>
        /// Writes the edits to the file; false when the write failed.
        /// </summary>
        private bool SaveTINs()
        {
            // GetChanges returns null when the copy has no added, changed or deleted rows; then
            // nothing is written, but the host is still notified below.
            if (_tin.GetChanges() != null)
            {
                // Merge matches rows by key and carries their row states into the live table, so
                // the save writes the adds, renames and deletions.
                _IC.DMIModule.TIN.Merge(_tin);
                DataSet module = _IC.DMIModule;
                DataSet general = _IC.DMIGeneral;
                // A nonzero result is an error code; it is shown to the user, and returning false
                // keeps the dialog open.
                int rt = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref module, ref general);
                if (rt != 0)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this, "An error occurred saving the taxpayer changes.  Please contact Support and provide error code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // Accepting clears the copy's changes, so a later Save does not merge them again.
                _tin.AcceptChanges();
            }
            btnSave.Enabled = false;
            if (saveModuleEdit != null)
                saveModuleEdit();
            return true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Clearing the flag first keeps AskOnClose from prompting when the close below raises
            // FormClosing.
            btnSave.Enabled = false;
            CloseForm();
        }

        private void CloseForm()
        {
            Form f = FindForm();
            if (f != null)
                f.Close();
        }

        /// <summary>
        /// Asks about unsaved edits when the dialog closes; Cancel keeps it open.
        /// </summary>
        public void AskOnClose(CancelEventArgs e)
        {
            // With nothing pending, the close goes ahead without a prompt.
            if (!btnSave.Enabled)
                return;
            // The first callback saves and cancels the close if the write fails. The second
            // discards by clearing the flag, and the third raises CancelExit.
            AskToSave(e, null,
                clicked => { if (!SaveTINs()) e.Cancel = true; },
                clicked => btnSave.Enabled = false,
                () => { if (CancelExit != null) CancelExit(this); });
        }

        private Panel pnlAdd;
        private Label lblIDNo;
        private TextBox txtIDNo;
        private Label lblName;
        private TextBox txtName;
        private Button btnAdd;

        private void InitializeComponent()
        {
            this.pnlAdd = new Panel();
            this.lblIDNo = new Label();
            this.txtIDNo = new TextBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnAdd = new Button();
            this.pnlAdd.SuspendLayout();
            this.SuspendLayout();
            this.lblIDNo.AutoSize = true;
            this.lblIDNo.Location = new Point(12, 12);
            this.lblIDNo.Text = "Taxpayer ID:";
            this.txtIDNo.Location = new Point(85, 9);
            this.txtIDNo.MaxLength = 20;
            this.txtIDNo.Name = "txtIDNo";
            this.txtIDNo.Size = new Size(130, 20);
            this.txtIDNo.TabIndex = 0;
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(230, 12);
            this.lblName.Text = "Name:";
            this.txtName.Location = new Point(275, 9);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(300, 20);
            this.txtName.TabIndex = 1;
            this.btnAdd.Image = Properties.Resources.add;
            this.btnAdd.Location = new Point(585, 6);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(26, 26);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.pnlAdd.Controls.Add(this.btnAdd);
            this.pnlAdd.Controls.Add(this.txtName);
            this.pnlAdd.Controls.Add(this.lblName);
            this.pnlAdd.Controls.Add(this.txtIDNo);
            this.pnlAdd.Controls.Add(this.lblIDNo);
            this.pnlAdd.Dock = DockStyle.Bottom;
            this.pnlAdd.Name = "pnlAdd";
            this.pnlAdd.Size = new Size(640, 40);
            this.Controls.Add(this.pnlAdd);
            this.pnlAdd.BringToFront();
            this.Name = "TaxPayerEditCtrl";
            this.Size = new Size(640, 320);
            this.pnlAdd.ResumeLayout(false);
            this.pnlAdd.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
