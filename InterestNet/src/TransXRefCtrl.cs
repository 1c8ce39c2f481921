/*
 * Edits the cross reference row that ModNo and TxnNo pick out of the TransXRef table. The host
 * supplies TaxTypeData and ModuleTbl, which fill the tax type and taxpayer ID lists, and
 * TransTable, which supplies transactions. ShowTxn copies the row into the fields and calls
 * LoadTxnList. LoadTxnList uses ReferencedModule to find the module whose fields match those shown
 * and lists that module's transactions. Every field edit runs field_Changed, which writes all
 * fields back, rebuilds the transaction list unless the transaction combo itself changed, and
 * raises TranChange. Before saving, the host reads codeXRef, which runs CheckXRef over each added
 * or modified row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Cross reference of the selected transaction to a transaction of another module: taxpayer
    /// ID, tax year, month, type and module description, and optionally the referenced
    /// transaction itself, picked from the modules and transcripts of the file.
    /// </summary>
    public class TransXRefCtrl : TransOptionCtrl
    {
        public delegate void TranChangeDlgt();
        public event TranChangeDlgt TranChange;

        private TransData.TransXRefDataTable _transXRef;
        private TransData.TransTableDataTable _transTable;
        private StaticINData.TaxTypeDataTable _taxTypeData;
        private dsModule.ModuleDataTable _moduleTbl;

        public TransXRefCtrl() : base("Transaction Cross Reference")
        {
            InitializeComponent();
            // Months are boxed ints 0 to 12, with 0 meaning no month, so ShowTxn can select XMo
            // directly as an item.
            cmbTaxMonth.Items.AddRange(Enumerable.Range(0, 13).Select(m => (object)m).ToArray());
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TransData.TransXRefDataTable TransXRef
        {
            get { return _transXRef; }
            set { _transXRef = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TransData.TransTableDataTable TransTable
        {
            get { return _transTable; }
            set { _transTable = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StaticINData.TaxTypeDataTable TaxTypeData
        {
            get { return _taxTypeData; }
            set
            {
                _taxTypeData = value;
                _loading = true;
                // Rebuilt as a new table with a leading row 0 and an empty description, so "no
                // type" can be chosen; CheckXRef treats type 0 as missing. The real types follow,
                // sorted by sDesc.
                DataTable types = new DataTable();
                types.Columns.Add("TaxType", typeof(int));
                types.Columns.Add("sDesc", typeof(string));
                types.Rows.Add(0, "");
                if (value != null)
                {
                    foreach (StaticINData.TaxTypeRow r in value.Select("", "sDesc"))
                        types.Rows.Add(r.TaxType, r.sDesc);
                }
                cmbTaxType.DataSource = types;
                cmbTaxType.DisplayMember = "sDesc";
                cmbTaxType.ValueMember = "TaxType";
                _loading = false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsModule.ModuleDataTable ModuleTbl
        {
            get { return _moduleTbl; }
            set
            {
                _moduleTbl = value;
                _loading = true;
                cmbTaxID.Items.Clear();
                if (value != null)
                {
                    // Deleted module rows are skipped because reading a deleted DataRow's values
                    // throws. An ID shared by several modules is listed once, in sorted order.
                    foreach (string id in value.Where(m => m.RowState != DataRowState.Deleted).Select(m => m.IDNo).Distinct().OrderBy(s => s))
                        cmbTaxID.Items.Add(id);
                }
                _loading = false;
            }
        }

        /// <summary>
        /// Checks the cross references edited since the last save: 0 when they can be saved,
        /// -1 when a tax type does not allow the year or month given, 100 when the taxpayer ID is
        /// given but the tax type, year or month is missing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int codeXRef
        {
            get
            {
                // GetChanges returns null when nothing is pending since the last accept, so there
                // is nothing to check.
                if (_transXRef == null || _transXRef.GetChanges() == null)
                    return 0;
                foreach (TransData.TransXRefRow r in _transXRef.GetChanges(DataRowState.Added | DataRowState.Modified).Rows)
                {
                    // Rows are checked in table order, and the first nonzero code is returned.
                    int code = CheckXRef(r.XTaxID, r.XYr, r.XMo, r.XTypeNo);
                    if (code != 0)
                        return code;
                }
                return 0;
            }
        }

        private static int CheckXRef(string taxID, int year, int month, int taxType)
        {
            // A blank taxpayer ID means no cross reference, so every other field is accepted.
            if (taxID == null || taxID.Trim().Length == 0)
                return 0;
            if (taxType == 0)
                return 100;
            // For the types listed here, any year or month gives -1, for example type 52 with year
            // 2019.
            if (DataUtil.InList(taxType, new[] { 52, 77, 78, 53 }))
                return (year != 0 || month != 0) ? -1 : 0;
            // Type 1 needs year and month both given or both 0: year 2019 with month 0 gives -1,
            // and both 0 gives 0.
            if (taxType == 1)
                return ((year == 0) != (month == 0)) ? -1 : 0;
            // Every other type needs both: year 2019 with month 0 gives 100, and 2019 with month 3
            // gives 0.
            return (year == 0 || month == 0) ? 100 : 0;
        }

        private TransData.TransXRefRow CurrentRow
        {
            get { return _transXRef == null ? null : _transXRef.FindByModNoTxnNo(ModNo, TxnNo); }
        }

        protected override void ShowTxn()
        {
            TransData.TransXRefRow row = CurrentRow;
            pnlXRef.Enabled = row != null;
            if (row == null)
                return;
            cmbTaxID.Text = row.XTaxID;
            // Year 0 shows as empty, and ReadFields reads empty text back as 0, so showing a row
            // and reading it back keeps the year.
            txtTaxYear.Text = row.XYr == 0 ? "" : row.XYr.ToString();
            cmbTaxMonth.SelectedItem = row.XMo;
            cmbTaxType.SelectedValue = row.XTypeNo;
            txtModDesc.Text = row.XModDesc;
            // Runs after the fields are filled, because ReferencedModule reads the controls, not
            // the row.
            LoadTxnList(row.XTxnNo);
        }

        /// <summary>
        /// Lists the transactions of the module the cross reference names, if the file has one.
        /// </summary>
        private void LoadTxnList(int selectTxnNo)
        {
            DataTable txns = new DataTable();
            txns.Columns.Add("TxnNo", typeof(int));
            txns.Columns.Add("Desc", typeof(string));
            // Row 0 stands for no referenced transaction and is always present, even when no
            // module matches.
            txns.Rows.Add(0, "");
            dsModule.ModuleRow mod = ReferencedModule();
            if (mod != null && _transTable != null)
            {
                // Only transactions of the matched module are listed, in RefNo order, each as text
                // such as "Ref 3  TC 150  <date>  1,234.50".
                foreach (TransData.TransTableRow t in _transTable.Select("ModNo = " + mod.ModNo, "RefNo"))
                {
                    string date = t.IsTransDateNull() ? "" : t.TransDate.ToShortDateString();
                    txns.Rows.Add(t.TxnNo, "Ref " + t.RefNo + "  TC " + t.Code + "  " + date + "  " + t.Amount.ToString("#,0.00"));
                }
            }
            cmbTxn.DataSource = txns;
            cmbTxn.DisplayMember = "Desc";
            cmbTxn.ValueMember = "TxnNo";
            // A stored TxnNo missing from the new list, such as one left over after another module
            // was named, falls back to 0.
            cmbTxn.SelectedValue = txns.Select("TxnNo = " + selectTxnNo).Length > 0 ? selectTxnNo : 0;
        }

        private dsModule.ModuleRow ReferencedModule()
        {
            if (_moduleTbl == null)
                return null;
            int year, month, type;
            ReadFields(out year, out month, out type);
            string id = cmbTaxID.Text.Trim();
            string desc = txtModDesc.Text.Trim();
            // All five fields must match exactly, with descriptions compared trimmed, and the
            // current module is excluded so the reference cannot point at itself. When several
            // modules match, the first one is used.
            return _moduleTbl.FirstOrDefault(m => m.RowState != DataRowState.Deleted && m.IDNo == id && m.TaxYear == year
                && m.TaxMonth == month && m.TaxType == type && m.ModDesc.Trim() == desc && m.ModNo != ModNo);
        }

        private void ReadFields(out int year, out int month, out int type)
        {
            // Text that does not parse, including empty text, leaves year at 0.
            int.TryParse(txtTaxYear.Text.Trim(), out year);
            month = cmbTaxMonth.SelectedItem == null ? 0 : (int)cmbTaxMonth.SelectedItem;
            type = cmbTaxType.SelectedValue == null ? 0 : Convert.ToInt32(cmbTaxType.SelectedValue);
        }

        private void field_Changed(object sender, EventArgs e)
        {
            TransData.TransXRefRow row = CurrentRow;
            if (_loading || row == null)
                return;
            // Set so that rebinding cmbTxn in LoadTxnList, which raises SelectedIndexChanged, does
            // not run this handler again while the row is half written.
            _loading = true;
            try
            {
                int year, month, type;
                ReadFields(out year, out month, out type);
                row.XTaxID = cmbTaxID.Text.Trim();
                row.XYr = year;
                row.XMo = month;
                row.XTypeNo = type;
                row.XModDesc = txtModDesc.Text.Trim();
                // Picking a transaction keeps the list as it is. Any other edit may change the
                // matched module, so the list is rebuilt and the previous XTxnNo stays selected
                // only if it is still listed.
                if (sender != cmbTxn)
                    LoadTxnList(row.XTxnNo);
                // Read after the rebuild, so XTxnNo becomes 0 when the earlier pick is not in the
                // new module.
                row.XTxnNo = cmbTxn.SelectedValue == null ? 0 : Convert.ToInt32(cmbTxn.SelectedValue);
                // The panel edits no transaction dates: -1 tells the save to keep them.
                row.txnDT = -1;
                row.AdjDT = -1;
                row.SuspDT = -1;
            }
            finally
            {
                _loading = false;
            }
            if (TranChange != null)
                TranChange();
        }

        private void txtTaxYear_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace get through. Pasted text is not
            // filtered here, and ReadFields reads anything that is not a number as 0.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                e.Handled = true;
        }

        private Panel pnlXRef;
        private Label lblTaxID;
        private ComboBox cmbTaxID;
        private Label lblTaxYear;
        private TextBox txtTaxYear;
        private Label lblTaxMonth;
        private ComboBox cmbTaxMonth;
        private Label lblTaxType;
        private ComboBox cmbTaxType;
        private Label lblModDesc;
        private TextBox txtModDesc;
        private Label lblTxn;
        private ComboBox cmbTxn;

        private void InitializeComponent()
        {
            this.pnlXRef = new Panel();
            this.lblTaxID = new Label();
            this.cmbTaxID = new ComboBox();
            this.lblTaxYear = new Label();
            this.txtTaxYear = new TextBox();
            this.lblTaxMonth = new Label();
            this.cmbTaxMonth = new ComboBox();
            this.lblTaxType = new Label();
            this.cmbTaxType = new ComboBox();
            this.lblModDesc = new Label();
            this.txtModDesc = new TextBox();
            this.lblTxn = new Label();
            this.cmbTxn = new ComboBox();
            this.pnlXRef.SuspendLayout();
            this.SuspendLayout();
            // 
            // row 1: taxpayer ID, year, month
            // 
            this.lblTaxID.AutoSize = true;
            this.lblTaxID.Location = new Point(12, 12);
            this.lblTaxID.Text = "Taxpayer ID:";
            this.cmbTaxID.Location = new Point(95, 9);
            this.cmbTaxID.MaxLength = 20;
            this.cmbTaxID.Name = "cmbTaxID";
            this.cmbTaxID.Size = new Size(150, 21);
            this.cmbTaxID.TabIndex = 0;
            this.cmbTaxID.TextChanged += new EventHandler(this.field_Changed);
            this.lblTaxYear.AutoSize = true;
            this.lblTaxYear.Location = new Point(265, 12);
            this.lblTaxYear.Text = "Tax Year:";
            this.txtTaxYear.Location = new Point(325, 9);
            this.txtTaxYear.MaxLength = 4;
            this.txtTaxYear.Name = "txtTaxYear";
            this.txtTaxYear.Size = new Size(50, 20);
            this.txtTaxYear.TabIndex = 1;
            this.txtTaxYear.KeyPress += new KeyPressEventHandler(this.txtTaxYear_KeyPress);
            this.txtTaxYear.TextChanged += new EventHandler(this.field_Changed);
            this.lblTaxMonth.AutoSize = true;
            this.lblTaxMonth.Location = new Point(395, 12);
            this.lblTaxMonth.Text = "Tax Month:";
            this.cmbTaxMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTaxMonth.Location = new Point(460, 9);
            this.cmbTaxMonth.Name = "cmbTaxMonth";
            this.cmbTaxMonth.Size = new Size(50, 21);
            this.cmbTaxMonth.TabIndex = 2;
            this.cmbTaxMonth.SelectedIndexChanged += new EventHandler(this.field_Changed);
            // 
            // row 2: tax type, module description
            // 
            this.lblTaxType.AutoSize = true;
            this.lblTaxType.Location = new Point(12, 40);
            this.lblTaxType.Text = "Tax Type:";
            this.cmbTaxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTaxType.Location = new Point(95, 37);
            this.cmbTaxType.Name = "cmbTaxType";
            this.cmbTaxType.Size = new Size(200, 21);
            this.cmbTaxType.TabIndex = 3;
            this.cmbTaxType.SelectedIndexChanged += new EventHandler(this.field_Changed);
            this.lblModDesc.AutoSize = true;
            this.lblModDesc.Location = new Point(315, 40);
            this.lblModDesc.Text = "Module Desc:";
            this.txtModDesc.Location = new Point(395, 37);
            this.txtModDesc.MaxLength = 20;
            this.txtModDesc.Name = "txtModDesc";
            this.txtModDesc.Size = new Size(160, 20);
            this.txtModDesc.TabIndex = 4;
            this.txtModDesc.TextChanged += new EventHandler(this.field_Changed);
            // 
            // row 3: referenced transaction
            // 
            this.lblTxn.AutoSize = true;
            this.lblTxn.Location = new Point(12, 68);
            this.lblTxn.Text = "Transaction:";
            this.cmbTxn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTxn.Location = new Point(95, 65);
            this.cmbTxn.Name = "cmbTxn";
            this.cmbTxn.Size = new Size(460, 21);
            this.cmbTxn.TabIndex = 5;
            this.cmbTxn.SelectedIndexChanged += new EventHandler(this.field_Changed);
            // 
            // pnlXRef
            // 
            this.pnlXRef.Controls.AddRange(new Control[] {
                this.lblTaxID, this.cmbTaxID, this.lblTaxYear, this.txtTaxYear, this.lblTaxMonth, this.cmbTaxMonth,
                this.lblTaxType, this.cmbTaxType, this.lblModDesc, this.txtModDesc, this.lblTxn, this.cmbTxn });
            this.pnlXRef.Name = "pnlXRef";
            this.AddContent(this.pnlXRef);
            // 
            // TransXRefCtrl
            // 
            this.Name = "TransXRefCtrl";
            this.Size = new Size(843, 130);
            this.pnlXRef.ResumeLayout(false);
            this.pnlXRef.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
