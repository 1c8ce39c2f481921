/*
 * Shows a one-month calendar in a small tool window and reports a single chosen day. The
 * date-selected handler stores the day and then sets DialogResult, which ends a ShowDialog call.
 * Key preview lets the form's own key handler see Escape even while the calendar has focus.
 */
using System;
using System.Windows.Forms;

namespace IxdaRix
{
    /// <summary>
    /// Small calendar pop-up. Clicking a day closes it with OK and selectedDate set to that day;
    /// Escape closes it with Cancel.
    /// </summary>
    public class DatePickerfrm : Form
    {
        public MonthCalendar monthCalendar1;
        public DateTime selectedDate;

        public DatePickerfrm()
        {
            this.monthCalendar1 = new MonthCalendar();
            // With one day selectable, e.Start in the handler is the whole selection.
            this.monthCalendar1.MaxSelectionCount = 1;
            this.monthCalendar1.Location = new System.Drawing.Point(0, 0);
            this.monthCalendar1.DateSelected += new DateRangeEventHandler(this.monthCalendar1_DateSelected);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            // Without this, key presses go to the focused calendar and OnKeyDown never sees
            // Escape.
            this.KeyPreview = true;
            this.Text = "Select a date";
            this.ClientSize = this.monthCalendar1.Size;
            this.Controls.Add(this.monthCalendar1);
        }

        private void monthCalendar1_DateSelected(object sender, DateRangeEventArgs e)
        {
            this.selectedDate = e.Start;
            // selectedDate is stored before DialogResult, so a caller that reads it after
            // ShowDialog returns OK gets the clicked day.
            this.DialogResult = DialogResult.OK;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }
    }
}
