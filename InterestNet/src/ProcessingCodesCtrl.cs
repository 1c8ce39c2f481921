using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Reference list of the processing (value) codes that IRS transcript data carries, with
    /// their form and description.
    /// </summary>
    public class ProcessingCodesCtrl : OptionPanelCtrl
    {
        public delegate void CloseDlgt();
        public event CloseDlgt Close;

        private FpSpread grdCodes;

        public ProcessingCodesCtrl()
        {
            lblHeading.Text = "Processing Codes";
            AddButton("btnClose", Properties.Resources.buttonClose2, "Close", new EventHandler(button10_Click));
            grdCodes = AddGrid("grdCodes", new[] { "Code", "Form", "Description" }, new[] { 60, 120, 600 });
            Name = "ProcessingCodesCtrl";
            Size = new Size(843, 200);
            LoadCodes();
        }

        /// <summary>
        /// The handle bar, under the name the host uses for it.
        /// </summary>
        public Panel pnlhandle
        {
            get { return pnlHandle; }
        }

        private void LoadCodes()
        {
            if (_ind == null || _ind.StaticINData == null)
                return;
            SheetView sheet = grdCodes.ActiveSheet;
            StaticINData.ValCodesRow[] rows = _ind.StaticINData.ValCodes.OrderBy(v => v.ValCD).ToArray();
            sheet.RowCount = rows.Length;
            for (int r = 0; r < rows.Length; r++)
            {
                sheet.Cells[r, 0].Value = rows[r].ValCD;
                sheet.Cells[r, 1].Value = rows[r].ValForm;
                sheet.Cells[r, 2].Value = rows[r].ValDesc;
            }
        }

        /// <summary>
        /// Closes the list.
        /// </summary>
        public void button10_Click(object sender, EventArgs e)
        {
            if (Close != null)
                Close();
        }
    }
}
