using System;
using System.Drawing;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
	/// <summary>
	/// Don't allow the combobox button to open unless clicked on
	/// </summary>
	public class QUAMERAComboBoxCellType : ComboBoxCellType
	{
		public QUAMERAComboBoxCellType() : base() { }

		/// <summary>
		/// Treats the 14 pixels on the right as the drop-down button. A press there opens the list,
		/// and a press anywhere else does not.
		/// </summary>
		public override object IsReservedLocation(System.Drawing.Graphics g, int x, int y, System.Drawing.Rectangle rc, FarPoint.Win.Spread.Appearance appearance, object value, float zoomFactor)
		{
			// Create a rectangle for the area left of the button
			Rectangle rcTemp = new Rectangle(rc.Left, rc.Top, rc.Width - 14, rc.Height);

			// Returning null marks the spot as unreserved, so the press only selects or edits the
			// cell.
			if (rcTemp.Contains(x, y))
				return null;

			return base.IsReservedLocation(g, x, y, rc, appearance, value, zoomFactor);

		} // end public override object IsReservedLocation(g, x, y, rc, appearance, value, zoomFactor)
	}
}
