/*
 * Edits the statute of limitations fields of one module row in a panel. LoadModule copies the
 * host's row into a private one-row table and fills the combo and date boxes from it. Each later
 * user change goes through SetValue, which finds the column from the control's Tag, writes it into
 * the copy and enables Save. The _loading flag keeps the control assignments made during a load
 * from counting as edits. Save raises the Save event for the host before the copy's changes are
 * accepted. Leaving the panel while Save is enabled asks whether to save, discard or stay.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IxdaRix;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Statute of limitations settings of one module: tax status, user defined ASED status,
    /// assessment statute and return due dates, review date, claim date, claim of, claim status,
    /// claim allowed date and active/archive status, with the last computed amounts for reference.
    /// The panel edits a copy of the module row (Module); Save hands it to the host, which merges
    /// it into the module data and writes the file.
    /// </summary>
    public class ModuleSOLctrl : OptionPanelCtrl
    {
        public delegate void SaveDltg();
        public event SaveDltg Save;
        public delegate void CloseDlgt(Control ctrl);
        public event CloseDlgt Close;
        public delegate void CancelExitDlgt(UserControl ctrl);
        public event CancelExitDlgt CancelExit;
        /// <summary>
        /// The handler returns the control under a screen point; the Validating handler passes that
        /// control on to Close.
        /// </summary>
        public delegate Control FindOptClicked(Point mp);
        public event FindOptClicked findOpt;

        /// <summary>
        /// Supplies the lookup tables for the combos; Bind expects each to have sDesc and Code
        /// columns.
        /// </summary>
        private readonly ModuleSOLListBoxes _lists = new ModuleSOLListBoxes();
        /// <summary>
        /// Replaced by a new table on every load, so a reference taken from Module earlier no
        /// longer follows the panel.
        /// </summary>
        private dsModule.ModuleDataTable _module;
        private int _modNo;
        /// <summary>
        /// True only inside LoadModule, so the SelectedIndexChanged events raised by its
        /// assignments are not taken as edits.
        /// </summary>
        private bool _loading;
        private Button btnSave;

        public ModuleSOLctrl()
        {
            // Must run before Bind and the date loop, because it creates those controls. Binding
            // raises SelectedIndexChanged, but SetValue ignores it because _module is still null.
            InitializeComponent();
            lblHeading.Text = "Module SOL";
            btnSave = AddButton("btnSave", Properties.Resources.SaveBlue, "Save", new EventHandler(btnSave_Click));
            AddButton("btnCancel", Properties.Resources.CancelSave, "Cancel/Close", new EventHandler(btnCancel_Click));
            Bind(cmbTaxStatus, _lists.TaxStatus);
            Bind(cmbUsrDefASED, _lists.UsrDefASED);
            Bind(cmbActArc, _lists.ActiveArchive);
            Bind(cmbClaimOf, _lists.ClaimOf);
            Bind(cmbClaimStatus, _lists.ClaimStatus);
            // The invalid-date handler also carries accepted dates into the row, so every date box
            // needs it.
            foreach (DMIDateBox d in new[] { dbASED, dbRDD, dbReview, dbClaim, dbClaimAllowed })
            {
                d.DmiBlankDateAllowed = true;
                d.DmiInvalidDate += new DMIDateBox.DmiInvalidDateHandler(date_DmiInvalidDate);
            }
            btnSave.Enabled = false;
            Validating += new CancelEventHandler(ModuleSOLctrl_Validating);
        }

        /// <summary>
        /// The handle bar, under the name the host uses for it.
        /// </summary>
        public Panel panel1
        {
            get { return pnlHandle; }
        }

        /// <summary>
        /// The edited copy of the module row.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsModule.ModuleDataTable Module
        {
            get { return _module; }
        }

        /// <summary>
        /// Setting it loads that module.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ModNo
        {
            get { return _modNo; }
            set
            {
                // Any assignment reloads, even with the same number, and that drops unsaved edits.
                _modNo = value;
                LoadModule();
            }
        }

        /// <summary>
        /// Reloads the module after its data was refreshed; nothing is left to save.
        /// </summary>
        public void ResetSaveButton()
        {
            LoadModule();
        }

        private static void Bind(ComboBox cmb, DataTable list)
        {
            cmb.DataSource = list;
            cmb.DisplayMember = "sDesc";
            cmb.ValueMember = "Code";
        }

        private void LoadModule()
        {
            _loading = true;
            _module = new dsModule.ModuleDataTable();
            // With no _IC or no matching row, the copy stays empty, so SetValue ignores changes.
            // The disabled panel keeps showing its previous values.
            dsModule.ModuleRow src = _IC == null ? null : _IC.DMIModule.Module.FindByModNo(_modNo);
            pnlSOL.Enabled = src != null;
            if (src != null)
            {
                // Edits go to this copy, not to the host's table, until the host merges it on
                // Save.
                _module.ImportRow(src);
                dsModule.ModuleRow r = _module[0];
                // A TaxMonth of 3 shows as "03", because PadLeft pads it to two digits.
                lblModule.Text = r.IDNo + "  " + r.TaxYear + "/" + r.TaxMonth.ToString().PadLeft(2, '0') + "  " + r.ModDesc;
                cmbTaxStatus.SelectedValue = r.TaxStatus;
                // The User Def ASED combo is bound to the IRSTaxStatus column, matching its Tag.
                cmbUsrDefASED.SelectedValue = r.IRSTaxStatus;
                cmbActArc.SelectedValue = r.ArchiveStatus;
                cmbClaimOf.SelectedValue = r.ClaimOf;
                cmbClaimStatus.SelectedValue = r.ClaimStatus;
                dbASED.IntDateYYYYMMDD = r.ASED;
                dbRDD.IntDateYYYYMMDD = r.RDD;
                dbReview.IntDateYYYYMMDD = r.AAReviewDT;
                dbClaim.IntDateYYYYMMDD = r.ClaimDT;
                dbClaimAllowed.IntDateYYYYMMDD = r.ClaimAllowedDT;
                // "#,0.00" shows 1234.5 as "1,234.50" under en-US formatting.
                lblAmounts.Text = "Potential Under: " + r.NetPotUnder.ToString("#,0.00") + "    Potential Over: " + r.NetPotOver.ToString("#,0.00")
                    + "    Computed Balance: " + r.ComputedBal.ToString("#,0.00") + "    Last Run: " + DateText(r.LastRunDT);
            }
            // A load leaves nothing to save, including a load that found no row.
            btnSave.Enabled = false;
            _loading = false;
        }

        private void SetValue(string column, object value)
        {
            // A combo with no selection gives a null SelectedValue, and that is ignored.
            if (_loading || _module == null || _module.Count == 0 || value == null)
                return;
            dsModule.ModuleRow r = _module[0];
            // Choosing the value the row already holds does not enable Save.
            if (r[column].Equals(value))
                return;
            r[column] = value;
            btnSave.Enabled = true;
        }

        private void cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            SetValue((string)cmb.Tag, cmb.SelectedValue);
        }

        private void date_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            DMIDateBox box = (DMIDateBox)sender;
            // A Message of "OK" marks an accepted date. Any other message is shown, focus returns
            // to the box, and the row is left unchanged.
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Invalid Date: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                box.Focus();
                return;
            }
            SetValue((string)box.Tag, box.IntDateYYYYMMDD);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The host reads Module while the edits are still pending. AcceptChanges afterwards
            // makes them the new baseline.
            if (Save != null)
                Save();
            _module.AcceptChanges();
            btnSave.Enabled = false;
            if (Close != null)
                Close(sender is Button ? null : (Control)sender);
        }

        /// <summary>
        /// Drops unsaved changes and closes the panel.
        /// </summary>
        public void btnCancel_Click(object sender, EventArgs e)
        {
            // Turning Save off first makes the Validating handler skip the prompt. The edited copy
            // is replaced at the next load.
            btnSave.Enabled = false;
            if (Close != null)
                Close(null);
        }

        public void ModuleSOLctrl_Validating(object sender, CancelEventArgs e)
        {
            if (!btnSave.Enabled)
                return;
            // Without a findOpt handler there is no clicked control, and null is passed on.
            Control c = findOpt != null ? findOpt(Control.MousePosition) : null;
            // No closes without accepting changes, so the edits stay in the copy until the next
            // load replaces it.
            AskToSave(e, c,
                clicked => btnSave_Click(clicked, EventArgs.Empty),
                clicked => { btnSave.Enabled = false; if (Close != null) Close(clicked); },
                () => { if (CancelExit != null) CancelExit(this); });
        }

        private Panel pnlSOL;
        private Label lblModule;
        private Label lblAmounts;
        private ComboBox cmbTaxStatus, cmbUsrDefASED, cmbActArc, cmbClaimOf, cmbClaimStatus;
        private DMIDateBox dbASED, dbRDD, dbReview, dbClaim, dbClaimAllowed;

        /// <summary>
        /// Each combo and date box gets a Tag naming its dsModule column, and SetValue uses that
        /// name to write the value. The tab order runs 0 to 9 down each column of controls, from
        /// left to right.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlSOL = new Panel();
            this.lblModule = new Label();
            this.lblAmounts = new Label();
            this.pnlSOL.SuspendLayout();
            this.SuspendLayout();
            this.lblModule.AutoSize = true;
            this.lblModule.Location = new Point(12, 8);
            this.lblModule.Name = "lblModule";
            this.cmbTaxStatus = AddCombo("Tax Status:", "TaxStatus", 12, 30, 0);
            this.cmbUsrDefASED = AddCombo("User Def ASED:", "IRSTaxStatus", 12, 57, 1);
            this.cmbActArc = AddCombo("Active/Archive:", "ArchiveStatus", 12, 84, 2);
            this.dbASED = AddDate("ASED:", "ASED", 290, 30, 3);
            this.dbRDD = AddDate("Return Due Date:", "RDD", 290, 57, 4);
            this.dbReview = AddDate("Review Date:", "AAReviewDT", 290, 84, 5);
            this.dbClaim = AddDate("Claim Date:", "ClaimDT", 540, 30, 6);
            this.cmbClaimOf = AddCombo("Claim Of:", "ClaimOf", 540, 57, 7);
            this.cmbClaimStatus = AddCombo("Claim Status:", "ClaimStatus", 540, 84, 8);
            this.dbClaimAllowed = AddDate("Claim Allowed:", "ClaimAllowedDT", 540, 111, 9);
            this.lblAmounts.AutoSize = true;
            this.lblAmounts.Location = new Point(12, 140);
            this.lblAmounts.Name = "lblAmounts";
            this.pnlSOL.Controls.Add(this.lblModule);
            this.pnlSOL.Controls.Add(this.lblAmounts);
            this.pnlSOL.Name = "pnlSOL";
            this.AddContent(this.pnlSOL);
            this.Name = "ModuleSOLctrl";
            this.Size = new Size(843, 200);
            this.pnlSOL.ResumeLayout(false);
            this.pnlSOL.PerformLayout();
            this.ResumeLayout(false);
        }

        private void AddLabel(string text, int left, int top)
        {
            Label l = new Label();
            l.AutoSize = true;
            // Moving the label 3 px down lines its text up with the control beside it.
            l.Location = new Point(left, top + 3);
            l.Text = text;
            pnlSOL.Controls.Add(l);
        }

        private ComboBox AddCombo(string label, string column, int left, int top, int tabIndex)
        {
            AddLabel(label, left, top);
            ComboBox cmb = new ComboBox();
            // DropDownList allows only list entries, so SelectedValue is either a Code from the
            // list or null.
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            // The input sits 100 px right of where its label starts.
            cmb.Location = new Point(left + 100, top);
            cmb.Name = "cmb" + column;
            cmb.Size = new Size(120, 21);
            cmb.TabIndex = tabIndex;
            cmb.Tag = column;
            cmb.SelectedIndexChanged += new EventHandler(cmb_SelectedIndexChanged);
            pnlSOL.Controls.Add(cmb);
            return cmb;
        }

        private DMIDateBox AddDate(string label, string column, int left, int top, int tabIndex)
        {
            AddLabel(label, left, top);
            DMIDateBox d = new DMIDateBox();
            d.Location = new Point(left + 100, top);
            d.Name = "db" + column;
            d.Size = new Size(80, 20);
            d.TabIndex = tabIndex;
            d.Tag = column;
            pnlSOL.Controls.Add(d);
            return d;
        }
    }
}
