/*
 * Puts a spread control back on plain drawing: it clears the interface and scroll bar renderers,
 * sets new default focus, column header and corner renderers, and turns visual styles off for
 * column headers.
 */
using FarPoint.Win.Spread;

namespace InterestRateControl
{
    public static class FpV4
    {
        public static void Reset(FpSpread sprd)
        {
            sprd.InterfaceRenderer = null;
            sprd.FocusRenderer = new DefaultFocusIndicatorRenderer();
            sprd.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            sprd.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            sprd.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
            sprd.HorizontalScrollBar.Renderer = null;
            sprd.VerticalScrollBar.Renderer = null;
        }
    }
}
