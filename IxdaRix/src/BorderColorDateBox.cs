using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxdaRix
{
    /// <summary>
    /// DMIDateBox inside a one-pixel frame: BackColor is the frame colour, btBackColor the
    /// colour of the date box, which callers reach through DateBox.
    /// </summary>
    public class BorderColorDateBox : UserControl
    {
        private DMIDateBox dateBox;

        public BorderColorDateBox()
        {
            this.dateBox = new DMIDateBox();
            this.dateBox.BorderStyle = BorderStyle.None;
            this.dateBox.Dock = DockStyle.Fill;
            this.Padding = new Padding(2);
            this.Controls.Add(this.dateBox);
        }

        public DMIDateBox DateBox
        {
            get { return this.dateBox; }
        }

        public Color btBackColor
        {
            get { return this.dateBox.BackColor; }
            set { this.dateBox.BackColor = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return this.dateBox.TextAlign; }
            set { this.dateBox.TextAlign = value; }
        }
    }
}
