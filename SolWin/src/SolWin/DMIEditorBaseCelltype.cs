/*
 * A Spread cell type whose editing opens its sub-editor instead of the in-cell editor, plus one
 * shared instance that holds a sub-editor size and location for callers to set and read through
 * Instance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;


namespace SolWin
{

    #region DMI Editor base cell type class

    public class DMIEditorBaseCellType : EditBaseCellType
    {
        public DMIEditorBaseCellType() : base() { }
        
        public override void StartEditing(EventArgs e, bool selectAll, bool autoClipboard)
        {
            // The base in-cell editor is never started; selectAll and autoClipboard are ignored.
            base.ShowSubEditor();
        }
    }

    public sealed class SpreadSubEditSize
    {
        System.Drawing.Size _subEditSize;
        System.Drawing.Point _location;

        static readonly SpreadSubEditSize _instance = new SpreadSubEditSize();

        private SpreadSubEditSize() { }

        public static SpreadSubEditSize Instance { get { return _instance; } }

        public Size SubEditSize { get { return _subEditSize; } set { _subEditSize = value; } }

        public Point EditorLocation { get { return _location; } set { _location = value; } }
    }
    #endregion
}
