/*
 * Edits three coded settings of one TransAdvanced row through drop-down lists. The host fills the
 * lists through the table setters, each bound by Bind, and then calls LoadControl to pick the
 * transaction and label its code. ShowTxn copies the row's codes into the lists. It enables the
 * suspension list only when Suspended is set and the GATT list only when GATTOn is set. A user
 * pick writes the code back into the row and raises TranChange.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Transaction type, suspension code and GATT reduction of the selected transaction. The
    /// suspension code applies only to a suspended transaction and the GATT reduction only while
    /// the module has GATT on.
    /// </summary>
    public class TransAdvancedCtrl : TransOptionCtrl
    {
        public delegate void TranChangeDlgt();
        public event TranChangeDlgt TranChange;

        private TransData.TransAdvancedDataTable _transAdvanced;
        private StaticINData.TranCodeDataTable _tranCodeTable;

        public TransAdvancedCtrl() : base("Advanced Transaction Settings")
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TransData.TransAdvancedDataTable TransAdvanced
        {
            get { return _transAdvanced; }
            set { _transAdvanced = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StaticINData.TranTypeDataTable TranTypeTable
        {
            set { Bind(cmbTranType, value, "TranType", "TypeDesc"); }
        }

        /// <summary>
        /// Suspension codes: code in the first column, description in the second.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HardCodedCentralData.SuspensionCDsDataTable SuspCodeTable
        {
            // Bound by column position, so the table's first column must hold the code and its
            // second the text.
            set { Bind(cmbSuspCD, value, value.Columns[0].ColumnName, value.Columns[1].ColumnName); }
        }

        /// <summary>
        /// GATT reduction codes: code in the first column, description in the second.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HardCodedCentralData.GATTReductionCDsDataTable GATTRedTable
        {
            set { Bind(cmbGattRed, value, value.Columns[0].ColumnName, value.Columns[1].ColumnName); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StaticINData.TranCodeDataTable TranCodeTable
        {
            get { return _tranCodeTable; }
            set { _tranCodeTable = value; }
        }

        /// <summary>
        /// True while the module has GATT on.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool GATTOn { get; set; }

        /// <summary>
        /// True while the transaction is suspended.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Suspended { get; set; }

        private void Bind(ComboBox cmb, DataTable table, string valueMember, string displayMember)
        {
            // Assigning DataSource raises SelectedIndexChanged; _loading makes
            // cmb_SelectedIndexChanged ignore it, so binding never writes into a row.
            _loading = true;
            cmb.DataSource = table;
            cmb.DisplayMember = displayMember;
            cmb.ValueMember = valueMember;
            _loading = false;
        }

        /// <summary>
        /// Shows the transaction TxnNo of module ModNo, whose transaction code is TranCD.
        /// </summary>
        public void LoadControl(int ModNo, int TxnNo, int TranCD)
        {
            this.ModNo = ModNo;
            StaticINData.TranCodeRow tc = _tranCodeTable == null ? null : _tranCodeTable.FindByTranCD(TranCD);
            // The label is "TC " plus the code, followed by two spaces and sDesc when the code is
            // listed. For example, 150 gives "TC 150  " plus its description when found, and just
            // "TC 150" when not.
            lblTranCode.Text = "TC " + TranCD.ToString() + (tc == null ? "" : "  " + tc.sDesc);
            this.TxnNo = TxnNo;
        }

        private TransData.TransAdvancedRow CurrentRow
        {
            // Looked up afresh on each use, so it follows ModNo and TxnNo; it is null when no
            // table is set or the row is absent.
            get { return _transAdvanced == null ? null : _transAdvanced.FindByModNoTxnNo(ModNo, TxnNo); }
        }

        protected override void ShowTxn()
        {
            TransData.TransAdvancedRow row = CurrentRow;
            // With no row the whole panel is disabled, and the lists keep what they showed.
            pnlAdv.Enabled = row != null;
            if (row == null)
                return;
            // Setting SelectedValue raises cmb_SelectedIndexChanged, which finds that the row
            // already holds the code and returns without raising TranChange.
            cmbTranType.SelectedValue = row.TranTypeCD;
            cmbSuspCD.SelectedValue = row.SuspCD;
            cmbGattRed.SelectedValue = row.GattRed;
            cmbSuspCD.Enabled = Suspended;
            cmbGattRed.Enabled = GATTOn;
        }

        private void cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            TransData.TransAdvancedRow row = CurrentRow;
            ComboBox cmb = (ComboBox)sender;
            // A null SelectedValue, such as no item picked, is ignored.
            if (_loading || row == null || cmb.SelectedValue == null)
                return;
            int value = Convert.ToInt32(cmb.SelectedValue);
            // The sender decides the column; any list other than the first two maps to GattRed.
            string column = cmb == cmbTranType ? "TranTypeCD" : (cmb == cmbSuspCD ? "SuspCD" : "GattRed");
            // Unchanged picks are dropped, so only real edits raise TranChange. For example, with
            // SuspCD 0 in the row, picking 2 writes 2 and raises it, while picking 0 again does
            // nothing.
            if ((int)row[column] == value)
                return;
            row[column] = value;
            if (TranChange != null)
                TranChange();
        }

        private Panel pnlAdv;
        private Label lblTranCode;
        private Label lblTranType;
        private ComboBox cmbTranType;
        private Label lblSuspCD;
        private ComboBox cmbSuspCD;
        private Label lblGattRed;
        private ComboBox cmbGattRed;

        private void InitializeComponent()
        {
            this.pnlAdv = new Panel();
            this.lblTranCode = new Label();
            this.lblTranType = new Label();
            this.cmbTranType = new ComboBox();
            this.lblSuspCD = new Label();
            this.cmbSuspCD = new ComboBox();
            this.lblGattRed = new Label();
            this.cmbGattRed = new ComboBox();
            this.pnlAdv.SuspendLayout();
            this.SuspendLayout();
            this.lblTranCode.AutoSize = true;
            this.lblTranCode.Location = new Point(12, 10);
            this.lblTranCode.Name = "lblTranCode";
            this.lblTranType.AutoSize = true;
            this.lblTranType.Location = new Point(12, 36);
            this.lblTranType.Text = "Transaction Type:";
            SetCombo(this.cmbTranType, "cmbTranType", 33, 0);
            this.lblSuspCD.AutoSize = true;
            this.lblSuspCD.Location = new Point(12, 63);
            this.lblSuspCD.Text = "Suspension Code:";
            SetCombo(this.cmbSuspCD, "cmbSuspCD", 60, 1);
            this.lblGattRed.AutoSize = true;
            this.lblGattRed.Location = new Point(12, 90);
            this.lblGattRed.Text = "GATT Reduction:";
            SetCombo(this.cmbGattRed, "cmbGattRed", 87, 2);
            // 
            // pnlAdv
            // 
            this.pnlAdv.Controls.AddRange(new Control[] {
                this.lblTranCode, this.lblTranType, this.cmbTranType, this.lblSuspCD, this.cmbSuspCD, this.lblGattRed, this.cmbGattRed });
            this.pnlAdv.Name = "pnlAdv";
            this.AddContent(this.pnlAdv);
            // 
            // TransAdvancedCtrl
            // 
            this.Name = "TransAdvancedCtrl";
            this.Size = new Size(843, 150);
            this.pnlAdv.ResumeLayout(false);
            this.pnlAdv.PerformLayout();
            this.ResumeLayout(false);
        }

        private void SetCombo(ComboBox cmb, string name, int top, int tabIndex)
        {
            // DropDownList limits picks to the bound codes; all three lists share one change
            // handler.
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Location = new Point(120, top);
            cmb.Name = name;
            cmb.Size = new Size(300, 21);
            cmb.TabIndex = tabIndex;
            cmb.SelectedIndexChanged += new EventHandler(this.cmb_SelectedIndexChanged);
        }
    }
}
