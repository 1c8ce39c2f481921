using System;
using System.Drawing;
using System.Windows.Forms;
using SSC = SystemSizingControl;

namespace InterestNet
{
    /// <summary>
    /// Base of the parent screens shown in the main form's right panel. The screen is split top to
    /// bottom into pnlTop, spltrTop and a middle area holding pnlMidTop, spltrMiddle, pnlMidBottom,
    /// spltrBottom and pnlBottom; the derived screens fill the panels and hide the ones they do not
    /// use. The size of pnlTop is kept per screen name through sizeControl.
    /// </summary>
    public class ControlTemplate : UserControl
    {
        public delegate void ParentClosingDlgt(object sender);
        public delegate void SizeControlDlgt(Control ctrl, string name, SSC.ControlSizesAction action);

        /// <summary>
        /// Raised once, when the screen is disposed, while its child controls are still alive.
        /// </summary>
        public event ParentClosingDlgt Closing;
        /// <summary>
        /// Asks the host to restore (GET) or store (SET) the size of pnlTop under the screen's name.
        /// </summary>
        public event SizeControlDlgt sizeControl;

        private const int FadeSteps = 6;

        private bool _closed;
        private bool _done = true;
        private Color _parentBackGround = SystemColors.Control;

        /// <summary>
        /// The menu item that opened this screen.
        /// </summary>
        public string ItemTag { get; set; }

        /// <summary>
        /// The control holding unsaved edits that stopped the screen from being left.
        /// </summary>
        public Control UnsavedControl { get; set; }

        /// <summary>
        /// Colour of the panel the screen sits on; Begin fades in from it and FadeOut fades back to
        /// it.
        /// </summary>
        public Color ParentBackGround
        {
            get { return _parentBackGround; }
            set { _parentBackGround = value; }
        }

        /// <summary>
        /// False while a fade is running.
        /// </summary>
        public bool Done
        {
            get { return _done; }
        }

        public ControlTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the screen, fading its colour in from ParentBackGround.
        /// </summary>
        public void Begin()
        {
            Color target = BackColor;
            Fade(_parentBackGround, target);
            Visible = true;
        }

        /// <summary>
        /// Fades the screen to ParentBackGround; afterwards the screen is shown or hidden as
        /// visibleAfter says, and its own colour is restored.
        /// </summary>
        public void FadeOut(bool visibleAfter)
        {
            Color own = BackColor;
            Fade(own, _parentBackGround);
            Visible = visibleAfter;
            BackColor = own;
        }

        private void Fade(Color from, Color to)
        {
            _done = false;
            for (int i = 1; i <= FadeSteps; i++)
            {
                BackColor = Color.FromArgb(
                    from.R + (to.R - from.R) * i / FadeSteps,
                    from.G + (to.G - from.G) * i / FadeSteps,
                    from.B + (to.B - from.B) * i / FadeSteps);
                if (Visible && IsHandleCreated)
                    Refresh();
            }
            _done = true;
        }

        /// <summary>
        /// Restores the saved height of pnlTop for this screen.
        /// </summary>
        public void SetPnlTop()
        {
            if (sizeControl != null)
                sizeControl(pnlTop, Name, SSC.ControlSizesAction.GET);
        }

        private void spltrTop_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (sizeControl != null)
                sizeControl(pnlTop, Name, SSC.ControlSizesAction.SET);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !_closed)
            {
                _closed = true;
                if (Closing != null)
                    Closing(this);
            }
            base.Dispose(disposing);
        }

        public Panel pnlTop;
        public Splitter spltrTop;
        public Panel pnlMiddle;
        public Panel pnlMidTop;
        public Splitter spltrMiddle;
        public Panel pnlMidBottom;
        public Splitter spltrBottom;
        public Panel pnlBottom;

        private void InitializeComponent()
        {
            this.pnlTop = new Panel();
            this.spltrTop = new Splitter();
            this.pnlMiddle = new Panel();
            this.pnlMidTop = new Panel();
            this.spltrMiddle = new Splitter();
            this.pnlMidBottom = new Panel();
            this.spltrBottom = new Splitter();
            this.pnlBottom = new Panel();
            this.pnlMiddle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(843, 205);
            this.pnlTop.TabIndex = 0;
            // 
            // spltrTop
            // 
            this.spltrTop.BackColor = Color.FromArgb(17, 57, 117);
            this.spltrTop.BorderStyle = BorderStyle.Fixed3D;
            this.spltrTop.Dock = DockStyle.Top;
            this.spltrTop.Location = new Point(0, 205);
            this.spltrTop.Name = "spltrTop";
            this.spltrTop.Size = new Size(843, 6);
            this.spltrTop.TabIndex = 1;
            this.spltrTop.TabStop = false;
            this.spltrTop.SplitterMoved += new SplitterEventHandler(this.spltrTop_SplitterMoved);
            // 
            // pnlMiddle
            // 
            this.pnlMiddle.Controls.Add(this.pnlMidTop);
            this.pnlMiddle.Controls.Add(this.spltrMiddle);
            this.pnlMiddle.Controls.Add(this.pnlMidBottom);
            this.pnlMiddle.Controls.Add(this.spltrBottom);
            this.pnlMiddle.Controls.Add(this.pnlBottom);
            this.pnlMiddle.Dock = DockStyle.Fill;
            this.pnlMiddle.Location = new Point(0, 211);
            this.pnlMiddle.Name = "pnlMiddle";
            this.pnlMiddle.Size = new Size(843, 500);
            this.pnlMiddle.TabIndex = 2;
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Dock = DockStyle.Fill;
            this.pnlMidTop.Location = new Point(0, 0);
            this.pnlMidTop.Name = "pnlMidTop";
            this.pnlMidTop.Size = new Size(843, 300);
            this.pnlMidTop.TabIndex = 0;
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.BackColor = Color.FromArgb(17, 57, 117);
            this.spltrMiddle.BorderStyle = BorderStyle.Fixed3D;
            this.spltrMiddle.Dock = DockStyle.Bottom;
            this.spltrMiddle.Location = new Point(0, 300);
            this.spltrMiddle.Name = "spltrMiddle";
            this.spltrMiddle.Size = new Size(843, 6);
            this.spltrMiddle.TabIndex = 1;
            this.spltrMiddle.TabStop = false;
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Dock = DockStyle.Bottom;
            this.pnlMidBottom.Location = new Point(0, 306);
            this.pnlMidBottom.Name = "pnlMidBottom";
            this.pnlMidBottom.Size = new Size(843, 100);
            this.pnlMidBottom.TabIndex = 2;
            // 
            // spltrBottom
            // 
            this.spltrBottom.BackColor = Color.FromArgb(17, 57, 117);
            this.spltrBottom.BorderStyle = BorderStyle.Fixed3D;
            this.spltrBottom.Dock = DockStyle.Bottom;
            this.spltrBottom.Location = new Point(0, 406);
            this.spltrBottom.Name = "spltrBottom";
            this.spltrBottom.Size = new Size(843, 6);
            this.spltrBottom.TabIndex = 3;
            this.spltrBottom.TabStop = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Location = new Point(0, 412);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(843, 88);
            this.pnlBottom.TabIndex = 4;
            // 
            // ControlTemplate
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlMiddle);
            this.Controls.Add(this.spltrTop);
            this.Controls.Add(this.pnlTop);
            this.Name = "ControlTemplate";
            this.Size = new Size(843, 711);
            this.pnlMiddle.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
