/*
 * Presents a centred borderless text box and a QUAMERAPrimaryIRCSubsec as one editor. Text joins
 * or splits the five values on semicolons. Edits in either part raise the single textChanged
 * event, and Escape in the box or in any direct child of the subsection raises escpressed.
 * leaveControl fires only when focus leaves the whole control, not when it moves between parts.
 */
using System;
using System.Windows.Forms;

namespace IxdaRix
{
    /// <summary>
    /// Editor of QUAMERAPrimaryIRCCellType: the primary code on top and its four subsections
    /// (a QUAMERAPrimaryIRCSubsec) below. Text is "code;s1;s2;s3;s4", the form the cell type
    /// paints.
    /// </summary>
    public class QUAMERAPrimaryIRCSubsec2 : UserControl
    {
        private TextBox textBox1;
        private QUAMERAPrimaryIRCSubsec subsec;

        public delegate void TextChangedDlgt();
        public event TextChangedDlgt textChanged;

        public delegate void EscPressed();
        public event EscPressed escpressed;

        public delegate void LeaveControl();
        public event LeaveControl leaveControl;

        public QUAMERAPrimaryIRCSubsec2()
        {
            this.textBox1 = new TextBox();
            this.subsec = new QUAMERAPrimaryIRCSubsec();
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Dock = DockStyle.Top;
            this.textBox1.TextAlign = HorizontalAlignment.Center;
            this.subsec.Dock = DockStyle.Top;
            this.textBox1.TextChanged += new EventHandler(this.part_TextChanged);
            this.subsec.textChanged += new QUAMERAPrimaryIRCSubsec.TextChangedDlgt(this.subsec_textChanged);
            this.textBox1.KeyDown += new KeyEventHandler(this.part_KeyDown);
            // Only the subsection's direct children present at this point get the Escape handler.
            foreach (Control c in this.subsec.Controls)
            {
                c.KeyDown += new KeyEventHandler(this.part_KeyDown);
            }
            // Docking runs from the highest Controls index down, so textBox1, added second, takes
            // the top edge and subsec sits below it.
            this.Controls.Add(this.subsec);
            this.Controls.Add(this.textBox1);
            this.Size = new System.Drawing.Size(117, 36);
        }

        public override string Text
        {
            get
            {
                // A code "A12" with subsections "1", "2", "" and "4" gives "A12;1;2;;4".
                return this.textBox1.Text + ";" + this.subsec.Subsec1 + ";" + this.subsec.Subsec2 + ";" + this.subsec.Subsec3 + ";" + this.subsec.Subsec4;
            }
            set
            {
                // Null becomes "", missing parts become empty and parts beyond the fifth are
                // ignored, so "A12;1" leaves Subsec2 to Subsec4 empty.
                string[] parts = (value ?? "").Split(';');
                this.textBox1.Text = parts[0];
                this.subsec.Subsec1 = parts.Length > 1 ? parts[1] : "";
                this.subsec.Subsec2 = parts.Length > 2 ? parts[2] : "";
                this.subsec.Subsec3 = parts.Length > 3 ? parts[3] : "";
                this.subsec.Subsec4 = parts.Length > 4 ? parts[4] : "";
            }
        }

        private void part_TextChanged(object sender, EventArgs e)
        {
            // Changes in the top box go down the same path as subsection changes, so subscribers
            // need only one event.
            this.subsec_textChanged();
        }

        private void subsec_textChanged()
        {
            if (textChanged != null)
            {
                textChanged();
            }
        }

        private void part_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && escpressed != null)
            {
                escpressed();
                // Escape is marked handled only when someone listens; otherwise it keeps its
                // default processing.
                e.Handled = true;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // Base Leave subscribers run before leaveControl.
            base.OnLeave(e);
            if (leaveControl != null)
            {
                leaveControl();
            }
        }
    }
}
