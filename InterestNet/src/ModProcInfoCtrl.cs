/*
 * Lists one module's processing values in a three-column grid and raises Close when its close
 * button is clicked. The caller sets ModNo and then calls LoadModule, which clears the grid, takes
 * that module's ModVal rows sorted by code and looks up each code's description in the static
 * ValCodes table.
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
    /// Processing values the IRS transcript carried for one module (dsProc.ModVal), each with the
    /// description of its code.
    /// </summary>
    public class ModProcInfoCtrl : OptionPanelCtrl
    {
        /// <summary>
        /// Raised with no arguments from button10_Click; if no handler is attached, the click does
        /// nothing.
        /// </summary>
        public delegate void CloseDlgt();
        public event CloseDlgt Close;

        private FpSpread grdModVal;

        public ModProcInfoCtrl()
        {
            lblHeading.Text = "Module Processing Information";
            AddButton("btnClose", Properties.Resources.buttonClose2, "Close", new EventHandler(button10_Click));
            grdModVal = AddGrid("grdModVal", new[] { "Code", "Description", "Value" }, new[] { 60, 450, 250 });
            Name = "ModProcInfoCtrl";
            Size = new Size(843, 200);
        }

        /// <summary>
        /// Hidden from designer serialization, so it must be set in code before LoadModule runs.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ModNo { get; set; }

        /// <summary>
        /// Lists the processing values of module ModNo.
        /// </summary>
        public void LoadModule()
        {
            SheetView sheet = grdModVal.ActiveSheet;
            // Clearing the grid first means a missing data set leaves an empty grid rather than
            // the previous module's values.
            sheet.RowCount = 0;
            if (_IC == null || _IC.DMIProc == null)
                return;
            // ModNo is written into the filter as a number, so module 3 gives "ModNo = 3". Rows
            // come back in ValCD order, and deleted rows are left out.
            DataRow[] rows = _IC.DMIProc.ModVal.Select("ModNo = " + ModNo, "ValCD", DataViewRowState.CurrentRows);
            sheet.RowCount = rows.Length;
            for (int r = 0; r < rows.Length; r++)
            {
                dsProc.ModValRow mv = (dsProc.ModValRow)rows[r];
                StaticINData.ValCodesRow vc = _ind.StaticINData.ValCodes.FindByValCD(mv.ValCD);
                sheet.Cells[r, 0].Value = mv.ValCD;
                // A code missing from ValCodes shows a blank description instead of failing.
                sheet.Cells[r, 1].Value = vc == null ? "" : vc.ValDesc;
                sheet.Cells[r, 2].Value = mv.sValue;
            }
        }

        /// <summary>
        /// Closes the panel.
        /// </summary>
        public void button10_Click(object sender, EventArgs e)
        {
            if (Close != null)
                Close();
        }
    }
}
