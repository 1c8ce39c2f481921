/*
 * Defines a Spread grid cell type that edits through one reused QUAMERAPrimaryIRCSubsec2 control
 * and paints a semicolon-separated value as a formatted two-line string. GetEditorControl styles
 * that control from the cell appearance and wires its escape, leave and text-changed notifications
 * to the cancel, stop and value-changed paths. SetEditorValue loads the text and records it as the
 * starting value. StopEditing later compares the text against that value to decide whether to
 * raise EditingValueChanged before raising the stop events. Most overrides also write a trace line
 * to the console.
 */
using FarPoint.Win.Spread;
using Appearance = FarPoint.Win.Spread.Appearance;
using FarPoint.Win.Spread.CellType;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace IxdaRix
{
    public class QUAMERAPrimaryIRCCellType : FarPoint.Win.Spread.CellType.EditBaseCellType
    {
        public delegate void DataChangeDlgt();

        private bool _Change;

        /// <summary>
        /// Editor text as captured by SetEditorValue, used by StopEditing as the baseline for
        /// detecting a change.
        /// </summary>
        private object startval;

        /// <summary>
        /// The single editor instance shared by every edit through this cell type;
        /// GetEditorControl, SetEditorValue, GetEditorValue and StopEditing all read or write its
        /// Text.
        /// </summary>
        private QUAMERAPrimaryIRCSubsec2 _TB = new QUAMERAPrimaryIRCSubsec2();

        public event DataChangeDlgt dataChange;

        public event EventHandler EditingCanceled;

        public event EventHandler EditingStopped;

        public event EventHandler EditingValueChanged;

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Console.WriteLine("GetObjectData");
            // Only the editor's current text is serialized, under the key "Text".
            info.AddValue("Text", _TB.Text);
        }

        public override void CancelEditing()
        {
            Console.WriteLine("CancelEditing");
            if (EditingCanceled != null)
            {
                // The sender is the editor control and the event arguments are null; the
                // escape-key path goes through FireEditingCanceled instead of this event.
                EditingCanceled(_TB, null);
            }
        }

        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            Console.WriteLine("PaintCell");
            StringBuilder stringBuilder = new StringBuilder();
            // A null or empty value, or one without a ';', leaves the builder empty, so the cell
            // paints blank.
            if (value != null && value.ToString().Length > 0)
            {
                string text = value.ToString();
                IEnumerable<char> source = text;
                if (source.Contains(';'))
                {
                    string value2 = text;
                    char[] separator = new char[1] { ';' };
                    string[] array = value2.Split(separator);
                    for (int i = 0; i < array.Count(); i++)
                    {
                        // Worked example: "Title;a;b;c;42" paints as "  Title\n(a) (b) (c) (
                        // 42) ", and any parts after index 4 are dropped.
                        switch (i)
                        {
                            case 0:
                                // The pad width is 10 minus half the part's length, truncated, so
                                // "Title" (length 5) gets width 7 and two leading spaces; at 20 or
                                // more characters the width is 0 and the part is left as is.
                                stringBuilder.Append(array[i].PadLeft(Math.Max(0, (int)(10.0 - array[i].Length / 2.0)), ' ') + "\n");
                                break;
                            case 1:
                                // A width of 1 only changes an empty part, which then shows as "(
                                // )".
                                stringBuilder.Append("(" + array[i].PadLeft(1, ' ') + ") ");
                                break;
                            case 2:
                                stringBuilder.Append("(" + array[i].PadLeft(1, ' ') + ") ");
                                break;
                            case 3:
                                stringBuilder.Append("(" + array[i].PadLeft(1, ' ') + ") ");
                                break;
                            case 4:
                                // The fifth part is right-aligned in six characters, so "42"
                                // becomes "    42".
                                stringBuilder.Append("(" + array[i].PadLeft(6, ' ') + ") ");
                                break;
                        }
                    }
                }
            }
            value = stringBuilder.ToString();
            base.PaintCell(g, r, appearance, value, isSelected, isLocked, zoomFactor);
        }

        public override Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            Console.WriteLine("GetEditorControl");
            if (appearance != null)
            {
                // Transparent appearance colors leave the editor's current colors in place.
                if (appearance.BackColor != Color.Transparent)
                {
                    _TB.BackColor = appearance.BackColor;
                }
                if (appearance.ForeColor != Color.Transparent)
                {
                    _TB.ForeColor = appearance.ForeColor;
                }
                Font font = appearance.Font;
                if (zoomFactor != 1f)
                {
                    float emSize = appearance.Font.Size * zoomFactor;
                    new Font(appearance.Font.FontFamily, emSize, appearance.Font.Style);
                }
            }
            // The handlers are removed and added again on every call to GetEditorControl, so the
            // same editor instance returned each time holds each handler only once.
            _TB.escpressed -= _TB_escpressed;
            _TB.leaveControl -= _TB_leaveControl;
            _TB.textChanged -= _TB_textChanged;
            _TB.escpressed += _TB_escpressed;
            _TB.leaveControl += _TB_leaveControl;
            _TB.textChanged += _TB_textChanged;
            return _TB;
        }

        private void _TB_textChanged()
        {
            // Raised on each text-changed notification from the editor, separately from the change
            // check in StopEditing.
            if (EditingValueChanged != null)
            {
                EditingValueChanged(_TB, null);
            }
        }

        private void _TB_leaveControl()
        {
            FireEditingStopped();
        }

        private void _TB_escpressed()
        {
            FireEditingCanceled();
        }

        public override object GetEditorValue()
        {
            Console.WriteLine("GetEditorValue " + _TB.Text);
            try
            {
                return _TB.Text;
            }
            catch
            {
                // If reading the editor's text throws, the editor value is reported as null.
                return null;
            }
        }

        public override Size GetPreferredSize(Control editor)
        {
            // The editor keeps its current size; nothing is measured.
            return editor.Size;
        }

        public override Cursor GetReservedCursor(object o)
        {
            return Cursors.IBeam;
        }

        public override bool IsReservedKey(KeyEventArgs e)
        {
            return false;
        }

        public override object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor)
        {
            return null;
        }

        public override bool IsValid(object value)
        {
            return true;
        }

        public override void SetEditorValue(object value)
        {
            Console.WriteLine("setEditorValue");
            // A null value leaves the previous text in the editor, so startval then holds that
            // earlier text.
            if (value != null)
            {
                _TB.Text = value.ToString();
            }
            startval = _TB.Text;
        }

        public override void ShowSubEditor()
        {
        }

        public override void StartEditing(EventArgs e, bool selectAll, bool autoClipboard)
        {
            Console.WriteLine("StartEditing");
        }

        public override bool StopEditing()
        {
            Console.WriteLine("StopEditing");
            // Empty editor text skips the change check but still raises the stop events below.
            if (_TB.Text.Length > 0)
            {
                try
                {
                    // Any exception here, such as startval being null when SetEditorValue has not
                    // run first, makes StopEditing return false without raising any stop event.
                    if (startval.ToString() != _TB.Text)
                    {
                        Console.WriteLine("changed date is" + _TB.Text);
                        if (EditingValueChanged != null)
                        {
                            EditingValueChanged(_TB, null);
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
            // On a successful stop, both this class's EditingStopped event and the base
            // FireEditingStopped run, in that order.
            if (EditingStopped != null)
            {
                EditingStopped(_TB, null);
            }
            FireEditingStopped();
            return true;
        }
    }
}
