/*
 * Wires hover handling into a control tree. SetHover walks the descendants of a root control,
 * subscribes input-type controls and any label named lblFloat to one MouseHover handler, and
 * stamps each with the root as its Tag, so hovering inside raises validateFloaters with that root.
 */
using System;
using System.Windows.Forms;

using IxdaRix;

using FarPoint.Win.Spread;


namespace InterestNet
{
    public sealed class SetMouseHover
    {
        public delegate bool ValidateFloatersDlgt(Object tag);
        public event ValidateFloatersDlgt validateFloaters;
        private IntNetCtrls _IC;
        private object _tag;

        public SetMouseHover(IntNetCtrls IC)
        {
            _IC = IC;
        }

        public void SetHover(Control c)
        {
            _tag = null;
            // The root itself gets no handler; it only becomes the Tag stored on each matched
            // descendant.
            _tag = c;

            SetHoverIterate(c);
        }

        private void SetHoverIterate(Control c)
        {
            foreach (Control ctrl in c.Controls)
            {
                this.SetIt(ctrl);
                if (c.HasChildren)
                    SetHoverIterate(ctrl);
            }
        }

        private void SetIt(Control c)
        {
            // Because && binds tighter than ||, the name test applies to Label alone; the other
            // types match whatever their name.
            if (c is Button || c is CheckBox || c is DMIDateBox || c is FpSpread ||
                c is ListBox || c is TextBox || c is RichTextBox || c is NumericTextBox || c is ComboBox ||
                 c is Label && c.Name == "lblFloat")
            {
                c.MouseHover += new System.EventHandler(MouseHover);
                c.Tag = _tag;
            }
        }

        private void MouseHover(object sender, System.EventArgs e)
        {
            // The event fires only when a listener exists and the shared controls already hold a
            // dock extender.
            if (validateFloaters != null)
                if (_IC.DockExtender != null)
                {
                    Control ctrl = (Control)sender;
                    // The bool returned by the listener is not used here.
                    validateFloaters(ctrl.Tag);
                }
        }
    }
}
