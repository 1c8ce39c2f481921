/*
 * A borderless TextBox fills a UserControl with 2-pixel padding, so the outer control's BackColor
 * shows as a frame around it. Text, colours, alignment and ReadOnly pass straight to the inner
 * box. The inner box's TextChanged is raised again as this control's TextChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxdaRix
{
    /// <summary>
    /// Text box inside a one-pixel frame: BackColor is the frame colour, btBackColor and
    /// btForeColor the colours of the box itself.
    /// </summary>
    public class BorderColorTextBox : UserControl
    {
        private TextBox textBox1;

        public BorderColorTextBox()
        {
            this.textBox1 = new TextBox();
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Dock = DockStyle.Fill;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.Padding = new Padding(2);
            this.Controls.Add(this.textBox1);
        }

        /// <summary>
        /// Re-raises typing in the inner box as this control's TextChanged, so handlers attached to
        /// the outer control see each change.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            this.OnTextChanged(e);
        }

        public Color btBackColor
        {
            get { return this.textBox1.BackColor; }
            set { this.textBox1.BackColor = value; }
        }

        public Color btForeColor
        {
            get { return this.textBox1.ForeColor; }
            set { this.textBox1.ForeColor = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return this.textBox1.TextAlign; }
            set { this.textBox1.TextAlign = value; }
        }

        public bool ReadOnly
        {
            get { return this.textBox1.ReadOnly; }
            set { this.textBox1.ReadOnly = value; }
        }

        /// <summary>
        /// Reads and writes the inner box, so setting Text also raises the forwarded TextChanged.
        /// </summary>
        public override string Text
        {
            get { return this.textBox1.Text; }
            set { this.textBox1.Text = value; }
        }
    }
}
