/*
 * Shows and edits the statute of limitations row that ModNo and TxnNo pick out of the TransSOL
 * table. ShowTxn, run by the base TxnNo setter with _loading set, fills the date boxes with
 * YYYYMMDD integers and the amount boxes with formatted text. It also asks the host through
 * enableDisablePayRefund whether the payment or refund box may be edited. Edits come back through
 * three handlers: date boxes on DmiInvalidDate, amount boxes on Validated and the comment on every
 * TextChanged. Each writes the row and then raises TranChange(true), and the custom profile button
 * raises customProfile unless allowCustomProfile vetoes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using IxdaRix;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Statute of limitations data of the selected transaction: SOL start date and amount, IRS SOL
    /// date, payment or refund amount (offered only for the transaction codes the host allows) and
    /// comment, with access to the custom SOL profile.
    /// </summary>
    public class TransSOLCtrl : TransOptionCtrl
    {
        /// <summary>
        /// Changed always passes true for clearMulti.
        /// </summary>
        public delegate void TranChangeDlgt(bool clearMulti);
        public event TranChangeDlgt TranChange;
        public delegate void CustomProfileDlgt(int ModNo, int TxnNo);
        public event CustomProfileDlgt customProfile;
        public delegate bool TxnCheckDlgt(int modNo, int txnNo);
        /// <summary>
        /// With no handler attached, the payment or refund box stays disabled, while the custom
        /// profile is still allowed.
        /// </summary>
        public event TxnCheckDlgt enableDisablePayRefund;
        public event TxnCheckDlgt allowCustomProfile;

        private TransData.TransSOLDataTable _transSOL;

        public TransSOLCtrl() : base("Transaction SOL")
        {
            InitializeComponent();
            // Blank dates are accepted so that a cleared box can store DBNull in the row.
            dbSOLStart.DmiBlankDateAllowed = true;
            dbIRSSOL.DmiBlankDateAllowed = true;
            btnCustomProfile = AddButton("btnCustomProfile", Properties.Resources.document, "Custom SOL Profile", new EventHandler(btnCustomProfile_Click));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TransData.TransSOLDataTable TransSOL
        {
            get { return _transSOL; }
            set { _transSOL = value; }
        }

        private TransData.TransSOLRow CurrentRow
        {
            get { return _transSOL == null ? null : _transSOL.FindByModNoTxnNo(ModNo, TxnNo); }
        }

        protected override void ShowTxn()
        {
            TransData.TransSOLRow row = CurrentRow;
            // The panel and button are disabled together when there is no row, and the fields keep
            // whatever they last showed.
            pnlSOL.Enabled = btnCustomProfile.Enabled = row != null;
            if (row == null)
                return;
            // A null date passes 0, the same value the date handler turns back into DBNull.
            dbSOLStart.IntDateYYYYMMDD = row.IsSOLStartDTNull() ? 0 : DataUtil.DateTimeToIntDate(row.SOLStartDT);
            dbIRSSOL.IntDateYYYYMMDD = row.IsIRSSOLNull() ? 0 : DataUtil.DateTimeToIntDate(row.IRSSOL);
            txtSOLStartAmt.Text = AmountText(row.IsSOLSTartAmtNull() ? 0 : row.SOLSTartAmt);
            txtPayRefund.Text = AmountText(row.IsPaymentRefundNull() ? 0 : row.PaymentRefund);
            txtSOLComment.Text = row.IsSOLCommentNull() ? "" : row.SOLComment;
            txtPayRefund.Enabled = enableDisablePayRefund != null && enableDisablePayRefund(ModNo, TxnNo);
        }

        private static string AmountText(double amount)
        {
            // Uses the current culture: 1234.5 becomes "1,234.50" where the group separator is a
            // comma, and 0 becomes "0.00".
            return amount.ToString("#,0.00");
        }

        private void Changed()
        {
            if (TranChange != null)
                TranChange(true);
        }

        /// <summary>
        /// A Message of "OK" counts as a valid date. Any other message is shown as an error and
        /// focus goes back to the box without writing the row.
        /// </summary>
        private void date_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            TransData.TransSOLRow row = CurrentRow;
            if (_loading || row == null)
                return;
            DMIDateBox box = (DMIDateBox)sender;
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Invalid Date: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                box.Focus();
                return;
            }
            // One handler serves both date boxes, and any box other than dbSOLStart writes IRSSOL.
            string column = box == dbSOLStart ? "SOLStartDT" : "IRSSOL";
            object value = box.IntDateYYYYMMDD > 0 ? (object)DataUtil.IntDateToDateTime(box.IntDateYYYYMMDD) : DBNull.Value;
            // Comparing with Equals lets DBNull match DBNull, so an unchanged date raises no
            // TranChange.
            if (!row[column].Equals(value))
            {
                row[column] = value;
                Changed();
            }
        }

        private void amount_Validated(object sender, EventArgs e)
        {
            TransData.TransSOLRow row = CurrentRow;
            if (_loading || row == null)
                return;
            TextBox box = (TextBox)sender;
            double amount;
            // Text that does not parse becomes 0 and the box is rewritten: "abc" becomes "0.00",
            // and "1234.5" becomes "1,234.50".
            if (!double.TryParse(box.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out amount))
                amount = 0;
            box.Text = AmountText(amount);
            string column = box == txtSOLStartAmt ? "SOLSTartAmt" : "PaymentRefund";
            // A null column counts as a change even for 0, so leaving an empty amount box stores 0
            // and raises TranChange.
            if (row.IsNull(column) || (double)row[column] != amount)
            {
                row[column] = amount;
                Changed();
            }
        }

        private void txtSOLComment_TextChanged(object sender, EventArgs e)
        {
            TransData.TransSOLRow row = CurrentRow;
            if (_loading || row == null)
                return;
            // Written on every keystroke, with no comparison, so each character typed raises
            // TranChange.
            row.SOLComment = txtSOLComment.Text;
            Changed();
        }

        private void btnCustomProfile_Click(object sender, EventArgs e)
        {
            if (CurrentRow == null)
                return;
            // The host can refuse the profile for a transaction, and then nothing is raised.
            if (allowCustomProfile != null && !allowCustomProfile(ModNo, TxnNo))
                return;
            if (customProfile != null)
                customProfile(ModNo, TxnNo);
        }

        private Button btnCustomProfile;
        private Panel pnlSOL;
        private Label lblSOLStart;
        private DMIDateBox dbSOLStart;
        private Label lblSOLStartAmt;
        private TextBox txtSOLStartAmt;
        private Label lblIRSSOL;
        private DMIDateBox dbIRSSOL;
        private Label lblPayRefund;
        private TextBox txtPayRefund;
        private Label lblSOLComment;
        private TextBox txtSOLComment;

        private void InitializeComponent()
        {
            this.pnlSOL = new Panel();
            this.lblSOLStart = new Label();
            this.dbSOLStart = new DMIDateBox();
            this.lblSOLStartAmt = new Label();
            this.txtSOLStartAmt = new TextBox();
            this.lblIRSSOL = new Label();
            this.dbIRSSOL = new DMIDateBox();
            this.lblPayRefund = new Label();
            this.txtPayRefund = new TextBox();
            this.lblSOLComment = new Label();
            this.txtSOLComment = new TextBox();
            this.pnlSOL.SuspendLayout();
            this.SuspendLayout();
            // 
            // row 1: SOL start date and amount, IRS SOL date
            // 
            this.lblSOLStart.AutoSize = true;
            this.lblSOLStart.Location = new Point(12, 12);
            this.lblSOLStart.Text = "SOL Start Date:";
            this.dbSOLStart.Location = new Point(110, 9);
            this.dbSOLStart.Name = "dbSOLStart";
            this.dbSOLStart.Size = new Size(80, 20);
            this.dbSOLStart.TabIndex = 0;
            this.dbSOLStart.DmiInvalidDate += new DMIDateBox.DmiInvalidDateHandler(this.date_DmiInvalidDate);
            this.lblSOLStartAmt.AutoSize = true;
            this.lblSOLStartAmt.Location = new Point(210, 12);
            this.lblSOLStartAmt.Text = "SOL Start Amount:";
            this.txtSOLStartAmt.Location = new Point(315, 9);
            this.txtSOLStartAmt.Name = "txtSOLStartAmt";
            this.txtSOLStartAmt.Size = new Size(100, 20);
            this.txtSOLStartAmt.TabIndex = 1;
            this.txtSOLStartAmt.TextAlign = HorizontalAlignment.Right;
            this.txtSOLStartAmt.Validated += new EventHandler(this.amount_Validated);
            this.lblIRSSOL.AutoSize = true;
            this.lblIRSSOL.Location = new Point(435, 12);
            this.lblIRSSOL.Text = "IRS SOL Date:";
            this.dbIRSSOL.Location = new Point(520, 9);
            this.dbIRSSOL.Name = "dbIRSSOL";
            this.dbIRSSOL.Size = new Size(80, 20);
            this.dbIRSSOL.TabIndex = 2;
            this.dbIRSSOL.DmiInvalidDate += new DMIDateBox.DmiInvalidDateHandler(this.date_DmiInvalidDate);
            // 
            // row 2: payment or refund amount
            // 
            this.lblPayRefund.AutoSize = true;
            this.lblPayRefund.Location = new Point(12, 40);
            this.lblPayRefund.Text = "Payment/Refund:";
            this.txtPayRefund.Location = new Point(110, 37);
            this.txtPayRefund.Name = "txtPayRefund";
            this.txtPayRefund.Size = new Size(100, 20);
            this.txtPayRefund.TabIndex = 3;
            this.txtPayRefund.TextAlign = HorizontalAlignment.Right;
            this.txtPayRefund.Validated += new EventHandler(this.amount_Validated);
            // 
            // row 3: comment
            // 
            this.lblSOLComment.AutoSize = true;
            this.lblSOLComment.Location = new Point(12, 68);
            this.lblSOLComment.Text = "SOL Comment:";
            this.txtSOLComment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSOLComment.Location = new Point(110, 65);
            this.txtSOLComment.MaxLength = 250;
            this.txtSOLComment.Name = "txtSOLComment";
            this.txtSOLComment.Size = new Size(600, 20);
            this.txtSOLComment.TabIndex = 4;
            this.txtSOLComment.TextChanged += new EventHandler(this.txtSOLComment_TextChanged);
            // 
            // pnlSOL
            // 
            this.pnlSOL.Controls.AddRange(new Control[] {
                this.lblSOLStart, this.dbSOLStart, this.lblSOLStartAmt, this.txtSOLStartAmt, this.lblIRSSOL, this.dbIRSSOL,
                this.lblPayRefund, this.txtPayRefund, this.lblSOLComment, this.txtSOLComment });
            this.pnlSOL.Name = "pnlSOL";
            this.AddContent(this.pnlSOL);
            // 
            // TransSOLCtrl
            // 
            this.Name = "TransSOLCtrl";
            this.Size = new Size(843, 130);
            this.pnlSOL.ResumeLayout(false);
            this.pnlSOL.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
