/*
 * Fixed 466×140 tool window with no minimize or maximize box, filled by the day counter control;
 * its caller places it.
 */
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// The Day Counter window: a small owned tool window holding the day counter control. Only
    /// one is kept open at a time, in IntNetAppObj.DayCounterForm.
    /// </summary>
    public class DayCounterFrm : System.Windows.Forms.Form
    {
        private DayCounterUtilityCtrl dayCounterUtility;

        public DayCounterFrm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dayCounterUtility = new DayCounterUtilityCtrl();
            this.SuspendLayout();
            // 
            // dayCounterUtility
            // 
            this.dayCounterUtility.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dayCounterUtility.Location = new System.Drawing.Point(0, 0);
            this.dayCounterUtility.Name = "dayCounterUtility";
            this.dayCounterUtility.TabIndex = 0;
            // 
            // DayCounterFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 140);
            this.Controls.Add(this.dayCounterUtility);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DayCounterFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Day Counter";
            this.ResumeLayout(false);
        }
    }
}
