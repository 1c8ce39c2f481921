using System;

namespace InterestNet
{
    public class LabelLinks : System.Windows.Forms.Label
    {
        private bool _effectOn;

        private InterestNet.Videos _vid;

        public bool EffectOn
        {
            get { return _effectOn; }
            set { _effectOn = value; }
        }

        /// <summary>
        /// When EffectOn is true, hovering swaps the background to the system window color as a
        /// highlight; otherwise the color is left as it is.
        /// </summary>
        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            if (_effectOn == true)
            {
                this.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            // Resets to the parent's background on every leave, even when EffectOn is false, so
            // the label must already be placed inside a parent control.
            this.BackColor = this.Parent.BackColor;
        }

        public InterestNet.Videos Vid
        {
            get { return _vid; }
            set { _vid = value; }
        }
    }
}
