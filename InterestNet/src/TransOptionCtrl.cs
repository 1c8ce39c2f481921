using System;
using System.ComponentModel;

namespace InterestNet
{
    /// <summary>
    /// Shared part of the transaction option panels (comments, exclude, cross references, SOL,
    /// advanced). The single module screen sets ModNo, RefNo and then TxnNo whenever another
    /// transaction is selected; setting TxnNo shows that transaction. Edits go into the panel's
    /// copy of its TransData table and are saved or cancelled with the transcript.
    /// </summary>
    public class TransOptionCtrl : OptionPanelCtrl
    {
        public delegate void CloseDlgt();
        public event CloseDlgt Close;

        private readonly string _title;
        private int _modNo;
        private int _refNo;
        private int _txnNo;
        protected bool _loading;

        public TransOptionCtrl() : this("")
        {
        }

        protected TransOptionCtrl(string title)
        {
            _title = title;
            lblHeading.Text = title;
            AddButton("btnTransCancel", Properties.Resources.buttonClose2, "Close", new EventHandler(btnTransCancel_Click));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RefNo
        {
            get { return _refNo; }
            set
            {
                _refNo = value;
                lblHeading.Text = _title + "  (Ref No " + value.ToString() + ")";
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TxnNo
        {
            get { return _txnNo; }
            set
            {
                _txnNo = value;
                _loading = true;
                try
                {
                    ShowTxn();
                }
                finally
                {
                    _loading = false;
                }
            }
        }

        /// <summary>
        /// Fills the panel from the row of ModNo and TxnNo.
        /// </summary>
        protected virtual void ShowTxn()
        {
        }

        /// <summary>
        /// Closes the panel; its edits stay with the transcript's pending changes.
        /// </summary>
        public void btnTransCancel_Click(object sender, EventArgs e)
        {
            if (Close != null)
                Close();
        }
    }
}
