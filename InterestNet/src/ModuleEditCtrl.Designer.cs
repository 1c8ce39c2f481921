using System;
using System.Drawing;
using System.Windows.Forms;
using IxdaRix;

namespace InterestNet
{
    public partial class ModuleEditCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.btnTaxpayers = new Button();
            this.lblModHeader = new Label();
            this.tabControlLeft = new TabControl();
            this.tabModule = new TabPage();
            this.GATTtab = new TabPage();
            this.tabNetting = new TabPage();
            this.tabComments = new TabPage();
            this.pnlModSum = new Panel();
            this.pnlGattLcu = new Panel();
            this.pnlNetStat = new Panel();
            this.gbGATT = new GroupBox();
            this.gbLCU = new GroupBox();
            this.cmbTaxpayer = new ComboBox();
            this.cmbJur = new ComboBox();
            this.cmbYear = new ComboBox();
            this.cmbMonth = new ComboBox();
            this.cmbType = new ComboBox();
            this.txtDesc = new TextBox();
            this.cmbStatus = new ComboBox();
            this.cmbIntTbls = new ComboBox();
            this.cbGATT = new MECheckBox();
            this.cmbGATTMeth = new ComboBox();
            this.mskGATTDate = new DMIDateBox();
            this.txtGattAmt = new TextBox();
            this.cbLCU = new MECheckBox();
            this.cmbLCUmeth = new ComboBox();
            this.mskLCUDate = new DMIDateBox();
            this.txtHotAmt = new TextBox();
            this.cbResetLCU = new MECheckBox();
            this.mskLCUDate2 = new DMIDateBox();
            this.cbAllDateOver = new MECheckBox();
            this.mskStartDateOver = new DMIDateBox();
            this.cbAllDateUnd = new MECheckBox();
            this.mskStartDateUnder = new DMIDateBox();
            this.lblCourtDT = new Label();
            this.mskCourtDT = new DMIDateBox();
            this.cbConvertTranCodes = new MECheckBox();
            this.rtbComments = new RichTextBox();
            this.rtbInternalComments = new RichTextBox();
            this.pnlHandle.SuspendLayout();
            this.tabControlLeft.SuspendLayout();
            this.pnlModSum.SuspendLayout();
            this.pnlGattLcu.SuspendLayout();
            this.gbGATT.SuspendLayout();
            this.gbLCU.SuspendLayout();
            this.pnlNetStat.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnSave.Location = new Point(5, 1);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(26, 26);
            this.btnSave.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnSave, "Save");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnCancel.Location = new Point(32, 1);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(26, 26);
            this.btnCancel.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnCancel, "Cancel/Close");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblModHeader
            // 
            this.lblModHeader.AutoSize = true;
            this.lblModHeader.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.lblModHeader.Location = new Point(64, 7);
            this.lblModHeader.Name = "lblModHeader";
            this.lblModHeader.TabIndex = 4;
            this.lblModHeader.Text = "Add New Module";
            // 
            // btnTaxpayers
            // 
            this.btnTaxpayers.Location = new Point(300, 2);
            this.btnTaxpayers.Name = "btnTaxpayers";
            this.btnTaxpayers.Size = new Size(100, 24);
            this.btnTaxpayers.TabIndex = 5;
            this.btnTaxpayers.Text = "Edit Taxpayers";
            this.btnTaxpayers.UseVisualStyleBackColor = true;
            this.btnTaxpayers.Click += new EventHandler(this.btnTaxpayers_Click);
            // 
            // pnlHandle
            // 
            this.pnlHandle.Controls.Add(this.btnSave);
            this.pnlHandle.Controls.Add(this.btnCancel);
            this.pnlHandle.Controls.Add(this.lblModHeader);
            this.pnlHandle.Controls.Add(this.btnTaxpayers);
            // 
            // pnlModSum: taxpayer, jurisdiction, period, type, description, status, interest table
            // 
            this.pnlModSum.Dock = DockStyle.Fill;
            this.pnlModSum.Name = "pnlModSum";
            AddField(this.pnlModSum, "Taxpayer:", this.cmbTaxpayer, "cmbTaxpayer", 10, 8, 260, 0);
            AddField(this.pnlModSum, "Jurisdiction:", this.cmbJur, "cmbJur", 10, 35, 260, 1);
            AddField(this.pnlModSum, "Tax Year:", this.cmbYear, "cmbYear", 10, 62, 70, 2);
            AddField(this.pnlModSum, "Tax Month:", this.cmbMonth, "cmbMonth", 190, 62, 50, 3);
            AddField(this.pnlModSum, "Tax Type:", this.cmbType, "cmbType", 10, 89, 260, 4);
            AddField(this.pnlModSum, "Description:", this.txtDesc, "txtDesc", 400, 8, 220, 5);
            AddField(this.pnlModSum, "Status:", this.cmbStatus, "cmbStatus", 400, 35, 220, 6);
            AddField(this.pnlModSum, "Interest Table:", this.cmbIntTbls, "cmbIntTbls", 400, 62, 300, 7);
            this.txtDesc.MaxLength = 20;
            this.cmbJur.SelectedIndexChanged += new EventHandler(this.cmbJur_SelectedIndexChanged);
            this.cmbIntTbls.SelectedIndexChanged -= new EventHandler(this.field_Changed);
            this.cmbIntTbls.SelectedIndexChanged += new EventHandler(this.cmbIntTbls_SelectedIndexChanged);
            // 
            // gbGATT
            // 
            this.gbGATT.Location = new Point(8, 4);
            this.gbGATT.Name = "gbGATT";
            this.gbGATT.Size = new Size(370, 120);
            this.gbGATT.TabIndex = 0;
            this.gbGATT.TabStop = false;
            this.gbGATT.Text = "GATT";
            SetCheck(this.gbGATT, this.cbGATT, "cbGATT", "GATT On", 10, 18, 0);
            AddField(this.gbGATT, "Method:", this.cmbGATTMeth, "cmbGATTMeth", 10, 42, 220, 1);
            AddField(this.gbGATT, "GATT Date:", this.mskGATTDate, "mskGATTDate", 10, 68, 80, 2);
            AddField(this.gbGATT, "GATT Amount:", this.txtGattAmt, "txtGattAmt", 10, 94, 100, 3);
            this.mskGATTDate.DmiInvalidDate += new DMIDateBox.DmiInvalidDateHandler(this.mskGATTDate_DmiInvalidDate);
            // 
            // gbLCU
            // 
            this.gbLCU.Location = new Point(390, 4);
            this.gbLCU.Name = "gbLCU";
            this.gbLCU.Size = new Size(410, 120);
            this.gbLCU.TabIndex = 1;
            this.gbLCU.TabStop = false;
            this.gbLCU.Text = "LCU";
            SetCheck(this.gbLCU, this.cbLCU, "cbLCU", "LCU On", 10, 18, 0);
            AddField(this.gbLCU, "Method:", this.cmbLCUmeth, "cmbLCUmeth", 10, 42, 220, 1);
            AddField(this.gbLCU, "LCU Date:", this.mskLCUDate, "mskLCUDate", 10, 68, 80, 2);
            AddField(this.gbLCU, "LCU Amount:", this.txtHotAmt, "txtHotAmt", 10, 94, 100, 3);
            SetCheck(this.gbLCU, this.cbResetLCU, "cbResetLCU", "Reset LCU", 220, 68, 4);
            this.mskLCUDate2.Location = new Point(310, 66);
            this.mskLCUDate2.Name = "mskLCUDate2";
            this.mskLCUDate2.Size = new Size(80, 20);
            this.mskLCUDate2.TabIndex = 5;
            this.gbLCU.Controls.Add(this.mskLCUDate2);
            this.mskLCUDate.DmiInvalidDate += new DMIDateBox.DmiInvalidDateHandler(this.mskLCUDate_DmiInvalidDate);
            this.mskLCUDate2.DmiInvalidDate += new DMIDateBox.DmiInvalidDateHandler(this.mskLCUDate2_DmiInvalidDate);
            this.txtGattAmt.TextAlign = HorizontalAlignment.Right;
            this.txtHotAmt.TextAlign = HorizontalAlignment.Right;
            this.txtGattAmt.TextChanged -= new EventHandler(this.field_Changed);
            this.txtHotAmt.TextChanged -= new EventHandler(this.field_Changed);
            this.txtGattAmt.Validated += new EventHandler(this.amount_Validated);
            this.txtHotAmt.Validated += new EventHandler(this.amount_Validated);
            // 
            // pnlGattLcu
            // 
            this.pnlGattLcu.Controls.Add(this.gbGATT);
            this.pnlGattLcu.Controls.Add(this.gbLCU);
            this.pnlGattLcu.Dock = DockStyle.Fill;
            this.pnlGattLcu.Name = "pnlGattLcu";
            // 
            // pnlNetStat: netting start dates, other date, code conversion
            // 
            this.pnlNetStat.Dock = DockStyle.Fill;
            this.pnlNetStat.Name = "pnlNetStat";
            SetCheck(this.pnlNetStat, this.cbAllDateOver, "cbAllDateOver", "Net all overpayment dates", 10, 10, 0);
            AddField(this.pnlNetStat, "Overpayment netting from:", this.mskStartDateOver, "mskStartDateOver", 10, 36, 80, 1);
            SetCheck(this.pnlNetStat, this.cbAllDateUnd, "cbAllDateUnd", "Net all underpayment dates", 400, 10, 2);
            AddField(this.pnlNetStat, "Underpayment netting from:", this.mskStartDateUnder, "mskStartDateUnder", 400, 36, 80, 3);
            this.lblCourtDT.AutoSize = true;
            this.lblCourtDT.Location = new Point(10, 73);
            this.lblCourtDT.Name = "lblCourtDT";
            this.lblCourtDT.Visible = false;
            this.mskCourtDT.Location = new Point(240, 70);
            this.mskCourtDT.Name = "mskCourtDT";
            this.mskCourtDT.Size = new Size(80, 20);
            this.mskCourtDT.TabIndex = 4;
            this.mskCourtDT.Visible = false;
            this.pnlNetStat.Controls.Add(this.lblCourtDT);
            this.pnlNetStat.Controls.Add(this.mskCourtDT);
            SetCheck(this.pnlNetStat, this.cbConvertTranCodes, "cbConvertTranCodes", "Convert transaction codes to IRS codes", 10, 100, 5);
            this.cbConvertTranCodes.Visible = false;
            this.mskStartDateOver.DmiInvalidDate += new DMIDateBox.DmiInvalidDateHandler(this.mskStartDateOver_DmiInvalidDate);
            this.mskStartDateUnder.DmiInvalidDate += new DMIDateBox.DmiInvalidDateHandler(this.mskStartDateUnder_DmiInvalidDate);
            this.mskCourtDT.DmiInvalidDate += new DMIDateBox.DmiInvalidDateHandler(this.mskCourtDT_DmiInvalidDate);
            // 
            // rtbComments, rtbInternalComments
            // 
            this.rtbComments.Dock = DockStyle.Left;
            this.rtbComments.MaxLength = 250;
            this.rtbComments.Name = "rtbComments";
            this.rtbComments.Size = new Size(400, 120);
            this.rtbComments.TabIndex = 0;
            this.rtbComments.TextChanged += new EventHandler(this.field_Changed);
            this.toolTip1.SetToolTip(this.rtbComments, "Comments");
            this.rtbInternalComments.Dock = DockStyle.Fill;
            this.rtbInternalComments.MaxLength = 250;
            this.rtbInternalComments.Name = "rtbInternalComments";
            this.rtbInternalComments.TabIndex = 1;
            this.rtbInternalComments.TextChanged += new EventHandler(this.field_Changed);
            this.toolTip1.SetToolTip(this.rtbInternalComments, "Internal Comments");
            // 
            // tab pages
            // 
            this.tabModule.Controls.Add(this.pnlModSum);
            this.tabModule.Name = "tabModule";
            this.tabModule.Text = "Module";
            this.GATTtab.Controls.Add(this.pnlGattLcu);
            this.GATTtab.Name = "GATTtab";
            this.GATTtab.Text = "GATT / LCU";
            this.tabNetting.Controls.Add(this.pnlNetStat);
            this.tabNetting.Name = "tabNetting";
            this.tabNetting.Text = "Netting";
            this.tabComments.Controls.Add(this.rtbInternalComments);
            this.tabComments.Controls.Add(this.rtbComments);
            this.tabComments.Name = "tabComments";
            this.tabComments.Text = "Comments / Internal Comments";
            // 
            // tabControlLeft
            // 
            this.tabControlLeft.Controls.Add(this.tabModule);
            this.tabControlLeft.Controls.Add(this.GATTtab);
            this.tabControlLeft.Controls.Add(this.tabNetting);
            this.tabControlLeft.Controls.Add(this.tabComments);
            this.tabControlLeft.Name = "tabControlLeft";
            this.tabControlLeft.SelectedIndex = 0;
            this.tabControlLeft.TabIndex = 1;
            this.AddContent(this.tabControlLeft);
            // 
            // ModuleEditCtrl
            // 
            this.Name = "ModuleEditCtrl";
            this.Size = new Size(843, 190);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.ModuleEditCtrl_Validating);
            this.pnlNetStat.ResumeLayout(false);
            this.pnlNetStat.PerformLayout();
            this.gbLCU.ResumeLayout(false);
            this.gbLCU.PerformLayout();
            this.gbGATT.ResumeLayout(false);
            this.gbGATT.PerformLayout();
            this.pnlGattLcu.ResumeLayout(false);
            this.pnlModSum.ResumeLayout(false);
            this.pnlModSum.PerformLayout();
            this.tabControlLeft.ResumeLayout(false);
            this.pnlHandle.ResumeLayout(false);
            this.pnlHandle.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A label and its field on one line; the field reports its changes.
        /// </summary>
        private void AddField(Control parent, string label, Control field, string name, int left, int top, int width, int tabIndex)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(left, top + 3);
            l.Text = label;
            parent.Controls.Add(l);
            int fieldLeft = left + (label.Length > 16 ? 150 : 90);
            field.Location = new Point(fieldLeft, top);
            field.Name = name;
            field.Size = new Size(width, 21);
            field.TabIndex = tabIndex;
            if (field is ComboBox)
            {
                ((ComboBox)field).DropDownStyle = ComboBoxStyle.DropDownList;
                ((ComboBox)field).SelectedIndexChanged += new EventHandler(this.field_Changed);
            }
            else if (!(field is DMIDateBox))
            {
                field.TextChanged += new EventHandler(this.field_Changed);
            }
            parent.Controls.Add(field);
        }

        private void SetCheck(Control parent, CheckBox check, string name, string text, int left, int top, int tabIndex)
        {
            check.AutoSize = true;
            check.Location = new Point(left, top);
            check.Name = name;
            check.TabIndex = tabIndex;
            check.Text = text;
            check.UseVisualStyleBackColor = true;
            check.CheckedChanged += new EventHandler(this.field_Changed);
            parent.Controls.Add(check);
        }

        #endregion

        private ToolTip toolTip1;
        protected Button btnSave;
        protected Button btnCancel;
        private Button btnTaxpayers;
        protected Label lblModHeader;
        protected TabControl tabControlLeft;
        private TabPage tabModule;
        protected TabPage GATTtab;
        private TabPage tabNetting;
        private TabPage tabComments;
        protected Panel pnlModSum;
        protected Panel pnlGattLcu;
        protected Panel pnlNetStat;
        protected GroupBox gbGATT;
        protected GroupBox gbLCU;
        public ComboBox cmbTaxpayer;
        private ComboBox cmbJur;
        public ComboBox cmbYear;
        public ComboBox cmbMonth;
        public ComboBox cmbType;
        public TextBox txtDesc;
        private ComboBox cmbStatus;
        public ComboBox cmbIntTbls;
        public MECheckBox cbGATT;
        public ComboBox cmbGATTMeth;
        public DMIDateBox mskGATTDate;
        private TextBox txtGattAmt;
        public MECheckBox cbLCU;
        public ComboBox cmbLCUmeth;
        public DMIDateBox mskLCUDate;
        private TextBox txtHotAmt;
        public MECheckBox cbResetLCU;
        public DMIDateBox mskLCUDate2;
        public MECheckBox cbAllDateOver;
        public DMIDateBox mskStartDateOver;
        public MECheckBox cbAllDateUnd;
        public DMIDateBox mskStartDateUnder;
        private Label lblCourtDT;
        public DMIDateBox mskCourtDT;
        public MECheckBox cbConvertTranCodes;
        public RichTextBox rtbComments;
        public RichTextBox rtbInternalComments;
    }
}
