/*
 * Shows and edits the processing values stored for one transaction in the DMIProc TranVal table.
 * ModNo and TxnNo pick the rows. LoadTrans paints them with descriptions from the static
 * value-code table and tags each grid row with its data row, so edits in the Value column go
 * straight into those rows. ChangeData tracks pending edits. Save asks the host through
 * SaveTranVal to persist them, Cancel and the validating prompt roll them back with RejectChanges,
 * and the host closes the panel through the Close event.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Processing values the IRS transcript carried for one transaction (dsProc.TranVal). A value
    /// can be edited in place; the original value stays beside it. Save hands the edits to the host
    /// through SaveTranVal.
    /// </summary>
    public class TranProcInfoCtrl : OptionPanelCtrl
    {
        public delegate Control FindOptClicked(Point mp);
        public event FindOptClicked findOpt;
        public delegate void CloseDlgt(Control ctrl);
        public event CloseDlgt Close;
        public delegate void CancelExitDlgt(UserControl ctrl);
        public event CancelExitDlgt CancelExit;
        public delegate int SaveTanValDlgt();
        public event SaveTanValDlgt SaveTranVal;

        /// <summary>
        /// Only cValue is unlocked in the constructor, so the original value stays read-only beside
        /// the edited one.
        /// </summary>
        private const int cCode = 0, cDesc = 1, cValue = 2, cOrig = 3;

        private FpSpread grdTranVal;
        private Button btnSave;
        private bool _loading;
        private bool _changeData;

        public TranProcInfoCtrl()
        {
            lblHeading.Text = "Transaction Processing Information";
            btnSave = AddButton("btnSave", Properties.Resources.SaveBlue, "Save", new EventHandler(btnSave_Click));
            AddButton("btnCancel", Properties.Resources.CancelSave, "Cancel/Close", new EventHandler(button10_Click));
            grdTranVal = AddGrid("grdTranVal", new[] { "Code", "Description", "Value", "Original Value" }, new[] { 60, 400, 180, 180 });
            grdTranVal.ActiveSheet.Columns.Get(cValue).Locked = false;
            grdTranVal.Change += new ChangeEventHandler(grdTranVal_Change);
            btnSave.Enabled = false;
            Name = "TranProcInfoCtrl";
            Size = new Size(843, 200);
            // Validating fires when focus leaves the panel; that is where unsaved edits are
            // caught.
            Validating += new CancelEventHandler(TranProcInfoCtl_Validating);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ModNo { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TxnNo { get; set; }

        /// <summary>
        /// True while a value has been edited and not saved.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ChangeData
        {
            get { return _changeData; }
            set
            {
                // Keeps the flag and the Save button in step, so Save is usable only while
                // something is pending.
                _changeData = value;
                btnSave.Enabled = value;
            }
        }

        private DataRow[] TranValRows()
        {
            // Without a data set the panel simply shows no rows.
            if (_IC == null || _IC.DMIProc == null)
                return new DataRow[0];
            // For example, ModNo 3 and TxnNo 12 give the filter "ModNo = 3 and TxnNo = 12", sorted
            // by ValCD. CurrentRows leaves out deleted rows.
            return _IC.DMIProc.TranVal.Select("ModNo = " + ModNo + " and TxnNo = " + TxnNo, "ValCD", DataViewRowState.CurrentRows);
        }

        /// <summary>
        /// Lists the processing values of transaction TxnNo of module ModNo.
        /// </summary>
        public void LoadTrans()
        {
            // Guards grdTranVal_Change against the cell writes below.
            _loading = true;
            SheetView sheet = grdTranVal.ActiveSheet;
            DataRow[] rows = TranValRows();
            sheet.RowCount = rows.Length;
            for (int r = 0; r < rows.Length; r++)
            {
                dsProc.TranValRow tv = (dsProc.TranValRow)rows[r];
                StaticINData.ValCodesRow vc = _ind.StaticINData.ValCodes.FindByValCD(tv.ValCD);
                sheet.Cells[r, cCode].Value = tv.ValCD;
                // A value code missing from the static table shows a blank description rather than
                // failing.
                sheet.Cells[r, cDesc].Value = vc == null ? "" : vc.ValDesc;
                sheet.Cells[r, cValue].Value = tv.sValue;
                sheet.Cells[r, cOrig].Value = tv.OrigVal;
                // The tag lets grdTranVal_Change reach the data row for a grid row without
                // searching.
                sheet.Rows.Get(r).Tag = tv;
            }
            _loading = false;
        }

        private void grdTranVal_Change(object sender, ChangeEventArgs e)
        {
            if (_loading || e.Column != cValue)
                return;
            SheetView sheet = grdTranVal.ActiveSheet;
            dsProc.TranValRow tv = (dsProc.TranValRow)sheet.Rows.Get(e.Row).Tag;
            object v = sheet.Cells[e.Row, cValue].Value;
            // A cleared cell is stored as an empty string.
            tv.sValue = v == null ? "" : v.ToString();
            ChangeData = true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // With no handler the save counts as a success (0). Any nonzero result leaves the
            // edits pending and the panel open.
            int rt = SaveTranVal == null ? 0 : SaveTranVal();
            if (rt != 0)
                return;
            ChangeData = false;
            // The host gets null when the Save button was clicked, and the clicked control when
            // the call comes through the validating prompt.
            if (Close != null)
                Close(sender is Button ? null : (Control)sender);
        }

        private void DropChanges()
        {
            // RejectChanges returns each row to its last accepted values, undoing the cell edits
            // made since then.
            foreach (DataRow r in TranValRows())
                r.RejectChanges();
            ChangeData = false;
        }

        /// <summary>
        /// Drops unsaved edits and closes the panel.
        /// </summary>
        public void button10_Click(object sender, EventArgs e)
        {
            DropChanges();
            if (Close != null)
                Close(null);
        }

        public void TranProcInfoCtl_Validating(object sender, CancelEventArgs e)
        {
            if (!_changeData)
                return;
            // The host maps the mouse position to the control the user clicked, which is passed on
            // to the callbacks.
            Control c = findOpt != null ? findOpt(Control.MousePosition) : null;
            // The callbacks either save, drop the edits and close, or raise CancelExit.
            AskToSave(e, c,
                clicked => btnSave_Click(clicked, EventArgs.Empty),
                clicked => { DropChanges(); if (Close != null) Close(clicked); },
                () => { if (CancelExit != null) CancelExit(this); });
        }
    }
}
