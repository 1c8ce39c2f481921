/*
 * A Windows Forms label that paints its own background as a two-color linear gradient and can draw
 * a 3D border over it. Each appearance setter stores its value and calls Invalidate, so the next
 * paint uses it. The mouse enter and leave handlers set a private hover state, but only while
 * HoverOn is true. OnPaintBackground chooses the hover or normal color set from HoverOn and that
 * state together. BackColor is hidden from the designer and reads as an empty color.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace IxdaRix
{
    public class LabelGradient : Label
    {
        /// <summary>
        /// These fields are protected, so subclasses can read them directly, but writing a field
        /// skips the setter's Invalidate and shows nothing until some other repaint.
        /// </summary>
        protected Color _GradientColorOne = Color.White;
        protected Color _GradientColorTwo = Color.White;
        protected LinearGradientMode _GradientMode = LinearGradientMode.ForwardDiagonal;

        //this can only happen when mouse enters
        private enum _States
        {
            /// <summary>
            /// Normal is the zero value, so a new label starts out not hovered without any explicit
            /// assignment.
            /// </summary>
            Normal = 0,
            MouseOver = 1
        }

        [DefaultValue(typeof(Color), "White")]
        [Category("Appearance"), Description("First Gradient Color")]
        public Color GradientColorOne
        {
            get{return _GradientColorOne;}
            set{
                _GradientColorOne = value;
                Invalidate(); //redraw with whatever we have
              }
        }


        [DefaultValue(typeof(Color), "White")]
        [Category("Appearance"), Description("Second Gradient Color")]
        public Color GradientColorTwo
        {
            get{return _GradientColorTwo;}
            set{
                _GradientColorTwo = value;
                Invalidate(); //switch colors and repaint
              }
        }


        [DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        [Category("Appearance"), Description("Gradient Mode")]
        public LinearGradientMode GradientMode
        {
            get{return _GradientMode;}
            set{
                _GradientMode = value;
                Invalidate(); //switch and repaint
             }
        }



        /*  3d Border Properties */
        protected bool _3DBorder = false;
        protected Border3DStyle _BorderStyle3D = Border3DStyle.Flat;

        [Category("Appearance"), Description("Use 3D Border?")]
        [DefaultValue(typeof(bool), "False")]
        public bool BorderStyle3DOn
        {
            get{return _3DBorder; }
            set
            {
                _3DBorder = value;
                Invalidate();
            }
        }


        /// <summary>
        /// The declared default of Flat matches the field's starting value, so the designer
        /// writes out any other style as a changed value.
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(Border3DStyle), "Flat"), 
                    Description("3D BorderStyle")]
        public Border3DStyle BorderStyle3D
        {
            get { return _BorderStyle3D; }
            set { _BorderStyle3D = value; Invalidate(); }
        }

        /* End 3d Border */



        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        { 
            // The getter always returns default(Color), which is Color.Empty, and the setter
            // discards its value, so assigning BackColor has no visible effect.
            get { return default(Color); }
            set { }
        }



        /*  Hover Properties */
        protected Color _HoverGradientColorOne = Color.White;
        protected Color _HoverGradientColorTwo = Color.White;
        protected LinearGradientMode _HoverGradientMode = LinearGradientMode.ForwardDiagonal;

        [Category("Appearance"), DefaultValue(typeof(Color), "White"),
                    Description("First Hover Gradient Color")]
        public Color HoverGradientColorOne
        {
            get { return _HoverGradientColorOne; }
            set { _HoverGradientColorOne = value; Invalidate(); }
        }

        [DefaultValue(typeof(Color), "White"), Category("Appearance"),
                    Description("Second Hover Gradient Color")]
        public Color HoverGradientColorTwo
        {
            get { return _HoverGradientColorTwo; }
            set { _HoverGradientColorTwo = value; Invalidate(); }
        }

        [Description("Hover Gradient Mode"), Category("Appearance"),
                    DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        public LinearGradientMode HoverGradientMode
        {
            get { return _HoverGradientMode; }
            set { _HoverGradientMode = value; Invalidate(); }
        }

        protected bool _HoverOn = false;
        [DefaultValue(typeof(bool), "false"), Category("Appearance"),
                    Description("Hover Mode On")]
        public bool HoverOn
        {
            get { return _HoverOn; }
            set { _HoverOn = value; Invalidate(); }
        }
        /*  End Hover Properties */
        Boolean _state = true; // open 
        [DefaultValue(typeof(Boolean), "true")]
          [Category("Appearance"), Description("Expand Show Children")]
          public Boolean State
          {
                get { return _state; }
                set { _state = value; Invalidate(); }
          }


        // State that determines hover
        _States _State;


        // tooltip support
        protected string _ToolTipText = "";
        [DefaultValue(typeof(String), "")]
        [Category("Appearance"), Description("ToolTip Text")] 
            public String ToolTipText
        {
            get { return _ToolTipText; }
            set { _ToolTipText = value; } // no repaint necessary
        }



        /* Event Handlers + Constructor*/
        public LabelGradient()
        {

            // These handlers take (object, EventArgs), so they are separate methods subscribed to
            // the events, not overrides of the base OnMouseEnter and OnMouseLeave.
            this.MouseLeave += new EventHandler(this.OnMouseLeave);
            this.MouseEnter += new EventHandler(this.OnMouseEnter);
        }


        protected override void OnPaintBackground(PaintEventArgs pevent)
        {

            Graphics g = pevent.Graphics;
            // The rectangle is in client coordinates from 0,0 and is used for both the fill and
            // the border. For a 100 by 20 label with ForwardDiagonal, the blend runs from the
            // top-left corner in color one to the bottom-right corner in color two.
            // LinearGradientBrush throws on a rectangle with zero width or height.
            Rectangle gradient_rectangle = new Rectangle(0, 0, this.Width, this.Height);
            LinearGradientBrush b;


            //What mode is used - Hover or not?
            if (_HoverOn && _State == _States.MouseOver)
            {

                // Hover colors need both checks. If HoverOn is turned off while the pointer is
                // inside, _State stays MouseOver, but the normal colors are painted because
                // _HoverOn is tested here.
                b = new LinearGradientBrush(gradient_rectangle,
                        _HoverGradientColorOne, _HoverGradientColorTwo,
                                    _HoverGradientMode);
            }
            else
            {
                b = new LinearGradientBrush(gradient_rectangle,
                        _GradientColorOne, _GradientColorTwo,
                                _GradientMode);
            }
            // fill the back
            g.FillRectangle(b, gradient_rectangle);
            // The brush holds a GDI+ resource, and a new one is built on every paint, so it is
            // released right after the fill.
            b.Dispose();

            // 3d border if preferred
            if (_3DBorder)
            {
                // The border is drawn after the fill so it lies on top of the gradient along the
                // rectangle's edges.
                ControlPaint.DrawBorder3D(g, gradient_rectangle, _BorderStyle3D);
            }

       }


        protected void OnMouseEnter(object sender, EventArgs e)
        {
            // When HoverOn is false the state is left unchanged. If hover is switched on while the
            // pointer is already inside, normal colors show until the next enter.
            if (_HoverOn)
            {
                _State = _States.MouseOver;
                Invalidate(); // paint the hover gradient
            }
        }

        protected void OnMouseLeave(object sender, EventArgs e)
        {
            if (_HoverOn)
            {
                // This returns the label to the normal gradient. It is skipped when HoverOn is
                // off, which is harmless because painting ignores _State in that case.
                _State = _States.Normal;
                Invalidate();
            }
        }



    }
}
