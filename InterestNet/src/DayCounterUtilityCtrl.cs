/*
 * Takes a start date, a signed day count and a calendar or business choice, checks them, and
 * passes them to DayCounter, whose EndDate is shown in the read-only result box. Entering the
 * start date or switching day type clears the result. Entering the day-count box, tabbing off
 * Process, or entering the result box reruns the calculation through button1_Click.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace InterestNet {

public partial class DayCounterUtilityCtrl : UserControl {

  /// <summary>
  /// Set when Tab is released on Process and cleared in button1_Leave, so only a Tab exit from the
  /// button calculates.
  /// </summary>
  private bool tabIt;

  public DayCounterUtilityCtrl() {
    InitializeComponent();
    rdCal.Checked = true;
    TabForEnter2.ControlSet(this);
    txtEnddate.TextAlign = HorizontalAlignment.Center;
  }
  private void button1_Click(object sender, EventArgs e) {
    // The parse only checks the date: CountDays receives the raw text, not the parsed value.
    try { System.DateTime.Parse(mtstartdate.Text, CultureInfo.InvariantCulture); }
    catch {
      MessageBox.Show(this, "Invalid Date", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
      mtstartdate.Focus();
      mtstartdate.Text = "";
      return;
    }

    try { Convert.ToInt32(txtNumdays.Text); }
    catch {
      MessageBox.Show(this, "Invalid Number.", "Invalid Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
      txtNumdays.Text = "";
      txtNumdays.Focus();
      return;
    }
    int numdays = Convert.ToInt32(txtNumdays.Text);
    // Failing the range check clears the box and refocuses it before DayCounter is created.
    if (!DataUtil.Between(numdays, -9999, 99999)) {
      MessageBox.Show(this, "The number of days entered may not be zero and must fall between -9,999 and 99,999.", "Invalid Number of Days", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      txtNumdays.Text = "";
      txtNumdays.Focus();
      return;
    }

    // The using block disposes the counter. EndDate is read only when CountDays returns Success.
    using (var dcounter = new DayCounter()) {
      DayCounterErrors result = dcounter.CountDays(mtstartdate.Text, numdays, (rdCal.Checked) ? DaysType.Calendar : DaysType.Business);
      if (result == DayCounterErrors.Success) {
        txtEnddate.Text = dcounter.EndDate;
      }
      else if (result == DayCounterErrors.InvalidDate) {
        MessageBox.Show(this, "Invalid Date", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
        mtstartdate.Focus();
        mtstartdate.Text = "";
      }
      else if (result == DayCounterErrors.InvalidNumberOfDays) {
        MessageBox.Show(this, "The number of days entered may not be zero and must fall between -9,999 and 99,999.", "Invalid Number of Days", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        txtNumdays.Text = "";
        txtNumdays.Focus();
      }
    }
  }
  private void mtstartdate_Enter(object sender, EventArgs e) {
    txtEnddate.Text = "";
  }

  private void txtNumdays_Enter(object sender, EventArgs e) {
    txtEnddate.Text = "";
    // An empty box skips the calculation, so the result stays cleared. Null sender and arguments
    // are fine because button1_Click reads neither.
    if (txtNumdays.Text.Length > 0)
      button1_Click(null, null);
  }

  private void mtstartdate_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e) {
    // A message of exactly "OK" is ignored. Any other message is shown and focus returns to the
    // date box.
    if (e.Message != "OK") {
      MessageBox.Show(this, "Start date invalid : " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
      mtstartdate.Focus();
    }
  }

  private void rdCal_CheckedChanged(object sender, EventArgs e) {
    txtEnddate.Text = "";
  }

  private void rdBuz_CheckedChanged(object sender, EventArgs e) {
    txtEnddate.Text = "";
  }

  private void button1_KeyUp(object sender, KeyEventArgs e) {
    if (e.KeyCode == Keys.Tab)
      tabIt = true;
  }

  private void button1_Leave(object sender, EventArgs e) {
    if (tabIt)
      button1_Click(null, null);
    tabIt = false;
  }

  private void txtEnddate_Enter(object sender, EventArgs e) {
    button1_Click(null, null);
  }
}

}
