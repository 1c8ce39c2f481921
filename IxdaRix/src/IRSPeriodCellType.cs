/*
 * Plugs the IRSPeriod text box into a FarPoint Spread grid as a custom edit cell type for periods.
 * One IRSPeriod instance serves as the editor for every edit: SetEditorValue loads the cell value
 * into it, its key and leave events go to the handlers here, and GetEditorValue hands its text
 * back. When the editor loses focus the text is validated once per edit session, guarded by
 * _controlLeft, which StartEditing resets. The edit is then either canceled, with PeriodError
 * recording why, or stopped. PaintCell draws stored values as a zero-padded four-and-two digit
 * period.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;


namespace IxdaRix
{
    public class IRSPeriodCellType:EditBaseCellType
    {
        /// <summary>
        /// Text that was in the editor when the editor value was last set.
        /// </summary>
        private Object startval = null;
        public event EventHandler EditingCanceled;

        public event EventHandler EditingStopped;

        public event EventHandler EditingValueChanged;

        /// <summary>
        /// Written only when leave validation fails.
        /// </summary>
        private PeriodErrorType _pError;

        private IRSPeriod _TB = new IRSPeriod();

        public HorizontalAlignment TexTAlign
        {
            get { return _TB.TextAlign; }
            set { _TB.TextAlign = value; }
        }

        private FpSpread _sprd;

        public FpSpread Sprd
        {
            get { return _sprd; }
            set { _sprd = value; }
        }


        /// <summary>
        /// True once the current edit's leave validation has run; StartEditing clears it so each
        /// edit is validated once.
        /// </summary>
        private bool _controlLeft;

        public PeriodErrorType PeriodError
        {
            get { return _pError; }
        }


        /// <summary>
        /// Serializes only the editor's current text, under the name Text.
        /// </summary>
        public override void GetObjectData(SerializationInfo info,	StreamingContext context)
        {
            Console.WriteLine("GetObjectData");
            info.AddValue("Text", _TB.Text);
        }

        /// <summary>
        /// Raises EditingCanceled with the editor control as sender and null event data.
        /// </summary>
        public override void CancelEditing()
        {
            Console.WriteLine("CancelEditing");
            if (EditingCanceled != null)
            {
                EditingCanceled(_TB, null);
            }
        }

        /// <summary>
        /// Rebuilds the value as padded period text: the part before the first slash is padded to
        /// four digits and the next part to two, so "24/3" paints as "0024/03". A value without a
        /// slash paints blank, and any parts after the second are ignored. Text is drawn centered
        /// in black on white, whatever the appearance colors.
        /// </summary>
        public override void PaintCell(Graphics g, Rectangle r, FarPoint.Win.Spread.Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            Console.WriteLine("PaintCellNewControl");
            int x1 = (r.Width - 49) / 2 / 5;
            StringBuilder sb = new StringBuilder();
            if (value != null && value.ToString().Length > 0)
            {
                string str = value.ToString();
                if (str.Contains('/'))
                {
                    string[] periodParts = str.Split('/');
                    for (int i = 0; i < periodParts.Count(); i++)
                    {
                        switch (i)
                        {
                            case 0:
                                sb.Append(periodParts[i].PadLeft(4, '0'));
                                break;
                            case 1:
                                sb.Append("/" + periodParts[i].PadLeft(2, '0'));
                                break;
                        }
                    }
                }
            }
            StringFormat SF = new StringFormat();
            SF.LineAlignment = StringAlignment.Center;
            SF.Alignment = StringAlignment.Center;
            g.FillRectangle(Brushes.White, r);
            g.DrawString(sb.ToString(), appearance.Font, Brushes.Black, r, SF);

        }

        /// <summary>
        /// Each call detaches the handlers before attaching them again, so a control reused across
        /// edits keeps a single subscription to each event.
        /// </summary>
        public override Control GetEditorControl(FarPoint.Win.Spread.Appearance appearance, float zoomFactor)
        {
            Console.WriteLine("GetEditorControl");
            if (appearance != null)
            {
                // Transparent appearance colors are skipped, so the editor keeps its previous
                // colors.
                if (appearance.BackColor != Color.Transparent)
                {
                    _TB.BackColor = appearance.BackColor;
                }
                if (appearance.ForeColor != Color.Transparent)
                {
                    _TB.ForeColor = appearance.ForeColor;
                }

                Font font = appearance.Font;
                if (zoomFactor != 1.0)
                {
                    float size = appearance.Font.Size * zoomFactor;
                    Font font2 = new Font(appearance.Font.FontFamily, size, appearance.Font.Style);
                }
            }
            _TB.escpressed -= new IRSPeriod.EscPressed(_TB_escpressed);
            _TB.leaveControl -= new IRSPeriod.LeaveControl(_TB_leaveControl);
            _TB.textChanged -= new IRSPeriod.TextChangedDlgt(_TB_textChanged);
            _TB._deletePressed -= new IRSPeriod.deletepressed(_TB__deletePressed);
            _TB.escpressed += new IRSPeriod.EscPressed(_TB_escpressed);
            _TB.leaveControl += new IRSPeriod.LeaveControl(_TB_leaveControl);
            _TB.textChanged += new IRSPeriod.TextChangedDlgt(_TB_textChanged);
            _TB._deletePressed += new IRSPeriod.deletepressed(_TB__deletePressed);
            return _TB;
        }

        /// <summary>
        /// With a selection, each digit inside it becomes '0' while the slash stays; selecting
        /// "24/1" in "2024/12" gives "2000/02". The caret then returns to the selection start.
        /// Without a selection nothing changes.
        /// </summary>
        void _TB__deletePressed()
        {
            if (_TB.SelectionLength > 0)
            {
                // Copies at most seven characters; shorter text is copied at its own length.
                char[] sb = new char[Math.Min(7, _TB.Text.Length)];
                for (int x = 0; x < sb.Length; x++)
                {
                    sb[x] = _TB.Text[x];
                }

                int iSelectedStart = _TB.SelectionStart;
                for (int y = _TB.SelectionStart; y < _TB.SelectionLength + _TB.SelectionStart; y++)
                {
                    if (Char.IsDigit(sb[y]))
                    {
                        sb[y] = '0';
                    }
                }

                StringBuilder newstr = new StringBuilder();
                foreach (char s in sb)
                {
                    newstr.Append(s);
                }

                _TB.Text = newstr.ToString();
                _TB.SelectionLength = 0;
                _TB.Select(iSelectedStart, 0);
            }
        }

        void _TB_textChanged()
        {
            if (EditingValueChanged != null)
            {
                EditingValueChanged(_TB,null);
            }
        }

        /// <summary>
        /// Accepts only seven characters of digits and slashes that split into a four-digit and a
        /// two-digit part, which puts exactly one slash at position 4. The first part must be
        /// 1954..2099 or zero (else InvalidYear) and the second 0..12 (else InvalidMonth); shape
        /// failures give InvalidFormat. For example, "2024/13" fails with InvalidMonth, while
        /// "0000/00" passes.
        /// </summary>
        void _TB_leaveControl()
        {
            if (!_controlLeft)
            {
                bool valid = true;
                if (_TB.Text.Length != 7 || !_TB.Text.Contains('/'))
                {
                    valid = false;
                    _pError = PeriodErrorType.InvalidFormat;
                }
                else
                {
                    for (int x = 0; x < 7; x++)
                    {
                        char c = _TB.Text[x];
                        if (!Char.IsDigit(c) && c != '/')
                        {
                            valid = false;
                            _pError = PeriodErrorType.InvalidFormat;
                            break;
                        }
                    }

                    if (valid)
                    {
                        string[] parts = _TB.Text.Split('/');
                        if (parts[0].Length != 4 || parts[1].Length != 2)
                        {
                            valid = false;
                            _pError = PeriodErrorType.InvalidFormat;
                        }
                        else
                        {
                            int iNumMonth = Convert.ToInt32(parts[0]);
                            int iNumDays = Convert.ToInt32(parts[1]);

                            if ((iNumMonth < 1954 || iNumMonth > 2099) && iNumMonth != 0)
                            {
                                valid = false;
                                _pError = PeriodErrorType.InvalidYear;
                            }
                            else if ((iNumDays < 0 || iNumDays > 12) && iNumDays != 0)
                            {
                                valid = false;
                                _pError = PeriodErrorType.InvalidMonth;
                            }
                        }
                    }
                }
                // An invalid period cancels the edit and a valid one stops it, each raising this
                // class's event before the base notification.
                if (!valid)
                {
                    CancelEditing();
                    FireEditingCanceled();
                }
                else
                {
                    StopEditing();
                    FireEditingStopped();
                }
                // Set last, so a later leave in the same edit does nothing until StartEditing
                // runs.
                _controlLeft = true;
            }
        }


        /// <summary>
        /// Escape goes straight to the base cancel notification without raising EditingCanceled.
        /// </summary>
        void _TB_escpressed()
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
                return null;
            }
        }

        public override Size GetPreferredSize(Control editor)
        {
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

        public override object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, FarPoint.Win.Spread.Appearance appearance, object value, float zoomFactor)
        {
            return null;
        }

        /// <summary>
        /// Every value is accepted here; period checks happen only when the editor is left.
        /// </summary>
        public override bool IsValid(object value)
        {
            return true;
        }

        /// <summary>
        /// A null value leaves the text from the previous edit in the editor, and that text is
        /// recorded as startval.
        /// </summary>
        public override void SetEditorValue(object value)
        {
            Console.WriteLine("setEditorValue");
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
            _controlLeft = false;
        }

        /// <summary>
        /// Raises EditingStopped and always reports success.
        /// </summary>
        public override bool StopEditing()
        {

            if (EditingStopped != null)
            {
                EditingStopped(_TB, null);
            }
            return true;
        }
    }
}
