// Stand-in for FarPoint Spread for WinForms: not the real library. This file holds the
// FarPoint.Win parts the project uses: the combo and check box editors the grid hands to its
// event handlers, cell borders, pictures and a few enums.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FarPoint.Win
{
    public enum VisualStyles { Auto, On, Off }

    public enum AutoSearch { None, SingleCharacter, MultipleCharacter, SingleCharacterGreater }

    public enum TextOrientation { TextHorizontal, TextVertical, TextTopDown, TextTopDownRTL, TextRotateCustom }

    public enum BevelBorderType { Lowered, Raised }

    /// <summary>A cell border. The grid draws it around the cell.</summary>
    public abstract class Border
    {
        public abstract void Paint(Graphics g, Rectangle r);
    }

    public class LineBorder : Border
    {
        public LineBorder(Color color) : this(color, 1) { }
        public LineBorder(Color color, int thickness) { Color = color; Thickness = thickness; }
        public Color Color { get; set; }
        public int Thickness { get; set; }

        public override void Paint(Graphics g, Rectangle r)
        {
            using (Pen p = new Pen(Color, Math.Max(1, Thickness)))
                g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
        }
    }

    public class BevelBorder : Border
    {
        public BevelBorder(BevelBorderType type) { Type = type; }
        public BevelBorderType Type { get; set; }

        public override void Paint(Graphics g, Rectangle r)
        {
            ControlPaint.DrawBorder3D(g, r, Type == BevelBorderType.Lowered ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
        }
    }

    /// <summary>An image holder.</summary>
    public class Picture
    {
        public Picture() { }
        public Picture(Image image) { Image = image; }
        public Image Image { get; set; }
    }

    /// <summary>
    /// Base of the grid's list editor: a combo box whose items are the display texts.
    /// </summary>
    public class SuperEditBase : ComboBox
    {
    }

    /// <summary>
    /// Editor of a combo box cell. List holds the display texts, ItemData the value behind each.
    /// </summary>
    public class FpCombo : SuperEditBase
    {
        private readonly List<object> _itemData = new List<object>();
        private readonly List<object> _list = new List<object>();

        public List<object> ItemData { get { return _itemData; } }
        public List<object> List { get { return _list; } }

        public bool Editable
        {
            get { return DropDownStyle != ComboBoxStyle.DropDownList; }
            set { DropDownStyle = value ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
        }

        internal void Fill(string[] items, string[] itemData)
        {
            Items.Clear();
            _list.Clear();
            _itemData.Clear();
            if (items == null) return;
            for (int i = 0; i < items.Length; i++)
            {
                Items.Add(items[i]);
                _list.Add(items[i]);
                _itemData.Add(itemData != null && i < itemData.Length ? itemData[i] : null);
            }
        }
    }

    /// <summary>Editor of a check box cell.</summary>
    public class FpCheckBox : CheckBox
    {
    }
}

namespace FarPoint.Win.SuperEdit
{
    public enum AcceptsArrowKeys { None, FarLeftRight, AllArrows }
}
