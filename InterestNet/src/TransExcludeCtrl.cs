/*
 * Shows and edits the exclusion code of the transaction row that ModNo and TxnNo pick out of the
 * TransExcl table. When the base TxnNo setter calls ShowTxn with _loading set, the row's code is
 * selected in the combo and any cancelling transaction is shown. A code the user picks goes
 * through cmbExclStatus_SelectedIndexChanged, which writes ExclCD and ExclDesc into the row and
 * then raises Excluded and TranChange. The host sets Excl and ExcludedOn to update the status
 * label, and it must set ExclStatus before a transaction is shown, or the combo stays disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Exclusion code of the selected transaction. Choosing a code raises Excluded with it, and the
    /// transcript grid marks the transaction excluded for any code above 0.
    /// </summary>
    public class TransExcludeCtrl : TransOptionCtrl
    {
        public delegate void TranChangeDlgt();
        public event TranChangeDlgt TranChange;
        public delegate void ExcludedDlgt(int Excluded);
        public event ExcludedDlgt Excluded;

        private TransData.TransExclDataTable _transExcl;
        private StaticINData.DecExcludeDataTable _exclStatus;
        /// <summary>
        /// Starts empty, and the Excl setter maps null to "", so ShowStatus can Trim it without a
        /// null check.
        /// </summary>
        private string _excl = "";
        private int _excludedOn;

        public TransExcludeCtrl() : base("Exclude Transaction")
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TransData.TransExclDataTable TransExcl
        {
            get { return _transExcl; }
            set { _transExcl = value; }
        }

        /// <summary>
        /// Exclusion codes offered, code 0 meaning not excluded.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StaticINData.DecExcludeDataTable ExclStatus
        {
            get { return _exclStatus; }
            set
            {
                _exclStatus = value;
                // Binding the DataSource can raise SelectedIndexChanged, and _loading makes the
                // handler return without writing into any row.
                _loading = true;
                cmbExclStatus.DataSource = value;
                cmbExclStatus.DisplayMember = "ExclDesc";
                cmbExclStatus.ValueMember = "ExclCD";
                _loading = false;
            }
        }

        /// <summary>
        /// Exclusion mark shown in the transcript grid for the transaction.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Excl
        {
            get { return _excl; }
            set { _excl = value ?? ""; ShowStatus(); }
        }

        /// <summary>
        /// 1 while the transcript grid has the transaction excluded.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ExcludedOn
        {
            get { return _excludedOn; }
            set { _excludedOn = value; ShowStatus(); }
        }

        private void ShowStatus()
        {
            // With ExcludedOn 1 and Excl " X ", this shows "Excluded X". With ExcludedOn 0 it
            // shows "Included" whatever Excl holds.
            lblStatus.Text = _excludedOn > 0 ? "Excluded " + _excl.Trim() : "Included";
        }

        private TransData.TransExclRow CurrentRow
        {
            // Null when no table is set or no row matches, and callers then show or edit nothing.
            get { return _transExcl == null ? null : _transExcl.FindByModNoTxnNo(ModNo, TxnNo); }
        }

        protected override void ShowTxn()
        {
            TransData.TransExclRow row = CurrentRow;
            cmbExclStatus.Enabled = row != null && _exclStatus != null;
            if (row == null || _exclStatus == null)
            {
                lblCancel.Text = "";
                return;
            }
            cmbExclStatus.SelectedValue = row.ExclCD;
            // A DBNull Cancel gives "" through ToString. Empty or "0" means not cancelled, and
            // "17" shows "Cancelled by transaction 17".
            string cancel = row["Cancel"].ToString().Trim();
            lblCancel.Text = cancel.Length > 0 && cancel != "0" ? "Cancelled by transaction " + cancel : "";
        }

        private void cmbExclStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            TransData.TransExclRow row = CurrentRow;
            // Ignores selections made while loading, whether by the base TxnNo setter or the
            // ExclStatus setter, and ignores them when there is no row or nothing is selected.
            if (_loading || row == null || cmbExclStatus.SelectedValue == null)
                return;
            int code = Convert.ToInt32(cmbExclStatus.SelectedValue);
            // Choosing the code the row already has writes nothing and raises no event, so showing
            // a transaction never counts as an edit.
            if (code == row.ExclCD)
                return;
            row.ExclCD = code;
            StaticINData.DecExcludeRow er = _exclStatus.FindByExclCD(code);
            // The description is copied, trimmed, from the offered codes, and a code not found
            // there stores an empty description.
            row.ExclDesc = er == null ? "" : er.ExclDesc.Trim();
            if (Excluded != null)
                Excluded(code);
            if (TranChange != null)
                TranChange();
        }

        private Panel pnlExcl;
        private Label lblExcl;
        private ComboBox cmbExclStatus;
        private Label lblStatus;
        private Label lblCancel;

        private void InitializeComponent()
        {
            this.pnlExcl = new Panel();
            this.lblExcl = new Label();
            this.cmbExclStatus = new ComboBox();
            this.lblStatus = new Label();
            this.lblCancel = new Label();
            this.pnlExcl.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblExcl
            // 
            this.lblExcl.AutoSize = true;
            this.lblExcl.Location = new Point(12, 14);
            this.lblExcl.Name = "lblExcl";
            this.lblExcl.Text = "Exclusion:";
            // 
            // cmbExclStatus
            // 
            this.cmbExclStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbExclStatus.Location = new Point(80, 11);
            this.cmbExclStatus.Name = "cmbExclStatus";
            this.cmbExclStatus.Size = new Size(420, 21);
            this.cmbExclStatus.TabIndex = 0;
            this.cmbExclStatus.SelectedIndexChanged += new EventHandler(this.cmbExclStatus_SelectedIndexChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(520, 14);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Included";
            // 
            // lblCancel
            // 
            this.lblCancel.AutoSize = true;
            this.lblCancel.Location = new Point(80, 42);
            this.lblCancel.Name = "lblCancel";
            // 
            // pnlExcl
            // 
            this.pnlExcl.Controls.Add(this.lblCancel);
            this.pnlExcl.Controls.Add(this.lblStatus);
            this.pnlExcl.Controls.Add(this.cmbExclStatus);
            this.pnlExcl.Controls.Add(this.lblExcl);
            this.pnlExcl.Name = "pnlExcl";
            this.AddContent(this.pnlExcl);
            // 
            // TransExcludeCtrl
            // 
            this.Name = "TransExcludeCtrl";
            this.Size = new Size(843, 100);
            this.pnlExcl.ResumeLayout(false);
            this.pnlExcl.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
