using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using Appearance = FarPoint.Win.Spread.Appearance;

namespace InterestNet
{
    public partial class AccountAnalysisCtrl : System.Windows.Forms.UserControl
    {
        public delegate void CloseDlgt(Control ctrl);        
        public delegate void CancelExitDlgt(UserControl ctrl);
        public delegate void SetModuleSelectDlgt(int ModNo);
        /// <summary>
        /// Returns the control under the given point.
        /// </summary>
        public delegate Control FindOptClicked(Point mp);
        public delegate bool MultiUserDataTestDlgt();
    }



    #region TTComboBoxCellType
    /// <summary>
    /// Combo box cell type whose IsReservedLocation returns null everywhere
    /// except over the dropdown arrow.
    /// </summary>
    public class TTComboBoxCellType : ComboBoxCellType
    {
        public TTComboBoxCellType()
            : base()
        {
        }
        public override object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor)
        {
            //exclude the zone where the dropdown arrow can be clicked
            Rectangle rc2 = new Rectangle(rc.Left, rc.Top, rc.Width - 14, rc.Height);
            // A null result treats the point as unreserved, so the spread handles the click itself
            // and the list does not drop down.
            if (rc2.Contains(x, y))
            {
                //we are hovering over data or list box
                return null;
            }
            // Only points in the rightmost 14 pixels reach the base check, so the arrow zone is
            // assumed to be 14 pixels wide.
            return base.IsReservedLocation(g, x, y, rc, appearance, value, zoomFactor);
        }
    }


    #endregion
    # region DMIImageCellType
    /// <summary>
    ///   Inherit ImageCellType so that the cursor is kept as the default arrow
    ///   while hovering over the cell
    /// </summary>
    public class DMIImageCellType : ImageCellType
    {
        private FpSpread _sprd;
        public DMIImageCellType()
            : base()
        {
        }
        /// <summary>
        /// Must be set before the cell is hovered, since IsReservedLocation uses it without a null
        /// check.
        /// </summary>
        public FpSpread Sprd
        {
            get { return _sprd; }
            set { _sprd = value; }
        }
        public override object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor)
        {
            // Runs on every hover test, so the arrow cursor replaces the spread's usual cursor for
            // image cells.
            _sprd.SetCursor(CursorType.Normal, System.Windows.Forms.Cursors.Arrow);
            return base.IsReservedLocation(g, x, y, rc, appearance, value, zoomFactor);
        }
    }
    #endregion
}
