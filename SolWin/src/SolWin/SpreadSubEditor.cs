using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace SolWin
{
    /// <summary>
    /// Pop-up editor of the Comments column (the cell type's SubEditor): a window titled with the
    /// client file, holding the comment text, with Save and Cancel. Its size and offset come from
    /// SpreadSubEditSize, and it opens over MyLoc, the main window, when that is set. Save hands
    /// the edited text back to the grid (no text gives an empty cell); Cancel keeps the old value.
    /// </summary>
    public class SpreadSubEditor : Form, ISubEditor
    {
        private readonly GroupBox grpBoxComments = new GroupBox();
        private readonly TextBox txtComments = new TextBox();
        private readonly Button btnSave = new Button();
        private readonly Button btnCancel = new Button();
        private object _value;
        private Form _myLoc;

        public event EventHandler ValueChanged;
        public event EventHandler CloseUp;

        public SpreadSubEditor()
        {
            Text = "Comments";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            grpBoxComments.Dock = DockStyle.Fill;
            txtComments.Multiline = true;
            txtComments.ScrollBars = ScrollBars.Vertical;
            txtComments.Dock = DockStyle.Fill;
            grpBoxComments.Controls.Add(txtComments);
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            btnSave.Text = "Save";
            btnSave.Location = new Point(8, 4);
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(btnSave.Right + 8, 4);
            pnlButtons.Controls.Add(btnSave);
            pnlButtons.Controls.Add(btnCancel);
            Controls.Add(grpBoxComments);
            Controls.Add(pnlButtons);
            AcceptButton = btnSave;
            CancelButton = btnCancel;
            btnSave.Click += btnSave_Click;
            btnCancel.Click += (s, e) => Close();
            FormClosed += (s, e) => { if (CloseUp != null) CloseUp(this, EventArgs.Empty); };
        }

        /// <summary>Window the editor is placed over.</summary>
        public Form MyLoc
        {
            get { return _myLoc; }
            set { _myLoc = value; }
        }

        /// <summary>Client file whose comment is edited; shown as the frame's title.</summary>
        public string CurrentFileName
        {
            get { return grpBoxComments.Text; }
            set { grpBoxComments.Text = value; }
        }

        public void SetValue(object value)
        {
            _value = value;
            txtComments.Text = value == null || value is DBNull ? "" : value.ToString();
        }

        public object GetValue() { return _value; }

        public Control GetSubEditorControl() { return this; }

        public Size GetPreferredSize() { return SpreadSubEditSize.Instance.SubEditSize; }

        public Point GetLocation(Rectangle rect)
        {
            Size = GetPreferredSize();
            Point at = SpreadSubEditSize.Instance.EditorLocation;
            if (_myLoc == null)
                return new Point(rect.Left + at.X, rect.Bottom + at.Y);
            return new Point(_myLoc.Left + (_myLoc.Width - Width) / 2 + at.X, _myLoc.Top + (_myLoc.Height - Height) / 2 + at.Y);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string text = txtComments.Text.Trim();
            _value = text.Length > 0 ? text : null;
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            Close();
        }
    }
}
