/*
 * A WinForms Panel that paints its own background as a linear gradient over the whole control, can
 * swap to a second gradient while the mouse is over it, and can frame the result with a 3D border.
 * Each appearance property setter stores its value and calls Invalidate, so the next paint picks
 * up the change. The constructor wires the mouse enter and leave handlers, which flip a private
 * state only while hover is on. OnPaintBackground reads that state together with the hover flag to
 * choose which colours and mode build the brush.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace IxdaRix
{
    public class PanelGradient : Panel
    {
        /// <summary>
        /// Base panel class that provides methods, properties for a background gradient
        /// as well as hoover features (to change colors when the mouse enters the panel)
        /// </summary>
        /// 
        #region Properties

        protected Color _GradientColorOne = Color.White;

        [Category("Appearance")]
        [Description("First Gradient Color")]
        [DefaultValue(typeof(Color), "White")]
        public Color GradientColorOne
        {
            get { return _GradientColorOne; }
            set
            {
                _GradientColorOne = value;
                Invalidate();
            }
        }

        protected Color _GradientColorTwo = Color.White;

        [DefaultValue(typeof(Color), "White")]
        [Category("Appearance"), Description("Second Gradient Color")]
        public Color GradientColorTwo
        {
            get { return _GradientColorTwo; }
            set
            {
                _GradientColorTwo = value;
                Invalidate();
            }
        }

        protected LinearGradientMode _GradientMode = LinearGradientMode.ForwardDiagonal;

        [Category("Appearance")]
        [DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        [Description("Gradient Mode")]
        public LinearGradientMode GradientMode
        {
            get { return _GradientMode; }
            set
            {
                _GradientMode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The field starts as Raised, matching the designer default, so the designer serializes
        /// only other styles.
        /// </summary>
        protected Border3DStyle _BorderStyle3D = Border3DStyle.Raised;

        [DefaultValue(typeof(Border3DStyle), "Raised")]
        [Category("Appearance"), Description("3D BorderStyle")]
        public Border3DStyle BorderStyle3D
        {
            get { return _BorderStyle3D; }
            set
            {
                _BorderStyle3D = value;
                Invalidate();
            }
        }

        protected bool _3DBorder = false;

        [Category("Appearance")]
        [DefaultValue(typeof(bool), "False")]
        [Description("Use 3D Border?")]
        public bool BorderStyle3DOn
        {
            get { return _3DBorder; }
            set
            {
                _3DBorder = value;
                Invalidate();
            }
        }

        protected Color _HoverGradientColorOne = Color.White;

        [DefaultValue(typeof(Color), "White")]
        [Description("First Hover Gradient Color")]
        [Category("Appearance")]
        public Color HoverGradientColorOne
        {
            get { return _HoverGradientColorOne; }
            set
            {
                _HoverGradientColorOne = value;
                Invalidate();
            }
        }

        protected Color _HoverGradientColorTwo = Color.White;

        [DefaultValue(typeof(Color), "White")]
        [Description("Second Hover Gradient Color")]
        [Category("Appearance")]
        public Color HoverGradientColorTwo
        {
            get { return _HoverGradientColorTwo; }
            set
            {
                _HoverGradientColorTwo = value;
                Invalidate();
            }
        }

        protected LinearGradientMode _HoverGradientMode = LinearGradientMode.ForwardDiagonal;

        [DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        [Category("Appearance"), Description("Hover Gradient Mode")]
        public LinearGradientMode HoverGradientMode
        {
            get { return _HoverGradientMode; }
            set
            {
                _HoverGradientMode = value;
                Invalidate();
            }
        }

        protected bool _HoverOn = false;

        [Category("Appearance")]
        [DefaultValue(typeof(bool), "false")]
        [Description("Hover Mode On")]
        public bool HoverOn
        {
            get { return _HoverOn; }
            set
            {
                _HoverOn = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Hidden from the designer and from IntelliSense. The getter always returns Color.Empty
        /// and the setter discards its value, so the background comes only from the gradient
        /// painting.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        {
            get { return Color.Empty; }
            set { }
        }

        #endregion Properties

        public PanelGradient() : base()
        {
            // The control subscribes to its own mouse events. Without these subscriptions _State
            // would stay Normal and the hover gradient would never be drawn.
            MouseLeave += new EventHandler(OnMouseLeave);
            MouseEnter += new EventHandler(OnMouseEnter);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;

            // The rectangle starts at the origin and spans the full Width and Height, so the
            // gradient runs corner to corner across the control, whatever its padding.
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            LinearGradientBrush brush;

            // Both tests are needed. If HoverOn is turned off while the pointer is inside,
            // OnMouseLeave no longer resets _State, so it can stay MouseOver; the flag check then
            // still selects the normal gradient. If HoverOn is turned on while the pointer is
            // already inside, _State stays Normal until the next MouseEnter.
            if (_HoverOn && _State == _States.MouseOver)
            {
                brush = new LinearGradientBrush(rect, _HoverGradientColorOne, _HoverGradientColorTwo, _HoverGradientMode);
            }
            else
            {
                brush = new LinearGradientBrush(rect, _GradientColorOne, _GradientColorTwo, _GradientMode);
            }


            g.FillRectangle(brush, rect);
            // The brush is disposed right after filling, so no GDI+ brush outlives a single paint.
            brush.Dispose();

            if (_3DBorder)
            {
                // The border is drawn after the fill so that it lies on top of the gradient's
                // edges.
                ControlPaint.DrawBorder3D(g, rect, _BorderStyle3D);
            }
        }

        #region Control State Events

        private enum _States
        {
            Normal = 0,
            MouseOver = 1
        }

        /// <summary>
        /// A new enum value is 0, so the panel starts in the Normal state.
        /// </summary>
        private _States _State = new _States();

        private void OnMouseEnter(object sender, EventArgs e)
        {
            // With hover off, the state is left unchanged and no repaint is requested.
            if (_HoverOn)
            {
                _State = _States.MouseOver;
                Invalidate();
            }
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            if (_HoverOn)
            {
                _State = _States.Normal;
                Invalidate();
            }
        }

        #endregion
    }
}
