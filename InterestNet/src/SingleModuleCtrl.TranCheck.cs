using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    public partial class SingleModuleCtrl
    {
        /// <summary>
        /// Checks the transaction of grid row row after its code or a date was edited: a
        /// suspension (start) date must come before the adjusted (end) date, the same rule the
        /// transcript error list applies before a computation. Shows the problem and returns false
        /// when the row breaks it.
        /// </summary>
        private bool TranCheck(int row)
        {
            object txnNo = GridTrans_Sheet1.Cells[row, c_trn].Value;
            if (txnNo == null)
            {
                return true;
            }
            TransData.TransTableRow tran = _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)txnNo);
            if (tran == null || tran.IsStartDTNull() || tran.IsEndDTNull())
            {
                return true;
            }
            if (tran.StartDT > System.DateTime.MinValue && tran.StartDT >= tran.EndDT)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "The suspension date (" + tran.StartDT.ToShortDateString() + ") must be earlier than the adjusted date (" + tran.EndDT.ToShortDateString() + ").",
                    "Transaction Dates", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
    }
}
