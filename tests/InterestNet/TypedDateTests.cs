using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using InterestNet;
using InterestNetSingleton;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Dates and periods typed key by key into a 013 screen's boxes (005's DMIDateBox and IRSPeriod, which ask user32
    /// for their caret), from the program's start; the keys are real X key presses (xdotool), sent to the window
    /// under the pointer.
    /// </summary>
    public class TypedDateTests
    {
        static void Pump(int ms)
        {
            for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < ms; Thread.Sleep(10))
                Application.DoEvents();
        }

        static void XdoTool(string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                while (!p.HasExited) Pump(20);
            Pump(300);
        }

        [Fact]
        public void DayCounterTakesATypedStartDateAndReportsAnInvalidOne()
        {
            new InterestNetStartTests();   // the shipped data where the program reads it, the passwords the start sets
            using (Mainform2 main = InterestNetStartTests.NewMain())
            {
                main.Show();
                Menu(main, "DayCntr");
                Form counter = IntNetAppObj.Instance.DayCounterForm;
                var screen = counter.Controls.OfType<DayCounterUtilityCtrl>().Single();
                Control start = screen.Controls.Find("mtstartdate", true)[0], days = screen.Controls.Find("txtNumdays", true)[0];
                var seen = new List<string>();
                var answer = AnswerDialogs(seen.Add);
                try
                {
                    Pump(300);
                    XdoTool("mousemove --sync " + (counter.Left + counter.Width / 2) + " " + (counter.Top + counter.Height / 2));
                    start.Focus();
                    Pump(100);
                    XdoTool("type --delay 60 02302024");
                    Assert.Equal("02/30/2024", start.Text);
                    days.Focus();
                    for (int i = 0; i < 40 && seen.Count == 0; i++) Pump(250);
                    Assert.Equal(new[] { "Invalid Date: Start date invalid : Invalid date" }, seen);

                    start.Focus();
                    ((TextBox)start).SelectAll();
                    Pump(100);
                    XdoTool("type --delay 60 03152024");
                    days.Focus();
                    Pump(100);
                    XdoTool("type --delay 60 10");
                    start.Focus();
                    Pump(100);
                    days.Focus();
                    Pump(500);
                    Assert.Equal("03/15/2024", start.Text);
                    Assert.Equal("03/25/2024", screen.Controls.Find("txtEnddate", true)[0].Text);
                    Assert.Single(seen);

                    // A mistyped day count, found when Process is clicked: told once, and the box cleared.
                    ((TextBox)days).SelectAll();
                    XdoTool("type --delay 60 1o");
                    var process = (Button)screen.Controls.Find("button1", true)[0];
                    process.Focus();   // as a click on it does, before the click
                    process.PerformClick();
                    Pump(500);
                    Assert.Equal(new[] { "Invalid Number: Invalid Number." }, seen.Skip(1));
                    Assert.Equal("", days.Text);
                }
                finally
                {
                    answer.Dispose();
                    counter.Dispose();
                }
            }
        }

        /// <summary>The IRS query of the master-file import (a licensed feature: set in memory, as a licence sets it).</summary>
        [Fact]
        public void IrsQueryTakesATypedPeriodAndReportsAnInvalidMonth()
        {
            new InterestNetStartTests();
            using (Mainform2 main = InterestNetStartTests.NewMain())
            {
                main.Show();
                IntNetAppObj.Instance.Features.Add(102);
                var seen = new List<string>();
                var answer = AnswerDialogs(seen.Add);
                try
                {
                    Assert.True(Menu(main, "ImpIDRS"));
                    var grid = Field<FarPoint.Win.Spread.FpSpread>(main.IC.ImportIRSQueryDef, "sprdQuery");
                    Pump(300);
                    XdoTool("mousemove --sync " + (main.Left + main.Width / 2) + " " + (main.Top + main.Height / 2));
                    // A row added with the screen's Add button, its tax ID and tax type entered before its periods.
                    ((Button)main.IC.ImportIRSQueryDef.Controls.Find("btnAdd", true)[0]).PerformClick();
                    Assert.Equal(2, main.IC.ImportIRSQueryDef.ImpQuery.Count);
                    grid.ActiveSheet.Cells[1, 1].Value = "12-3456789";
                    grid.ActiveSheet.Cells[1, 3].Value = "Form 1120";
                    Func<Control, IEnumerable<Control>> all = null;
                    all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(k => all(k)));
                    Control elsewhere = all(main.IC.ImportPDMIFileDef).OfType<TextBox>().First(t => t.CanFocus);
                    Action<string, string> type = (keys, period) =>
                    {
                        grid.ActiveSheet.SetActiveCell(1, 4);
                        grid.Focus();
                        grid.StartCellEditing();
                        Pump(100);
                        XdoTool("type --delay 60 " + keys);
                        Assert.Equal(period, grid.EditingControl.Text);
                        elsewhere.Focus();   // leaving the cell checks the period
                        Pump(500);
                    };
                    type("2023/12", "2023/12");   // the new row's first period, its slash typed into the empty box
                    Assert.Equal("2023/12", main.IC.ImportIRSQueryDef.ImpQuery[1].perFrom);
                    Assert.Empty(seen);
                    type("202313", "2023/13");   // typed over the period shown, the slash kept
                    Assert.Equal(": Invalid Month", Assert.Single(seen.Distinct()));
                    Assert.Equal("2023/12", grid.ActiveSheet.Cells[1, 4].Value);
                }
                finally
                {
                    answer.Dispose();
                    IntNetAppObj.Instance.Features.Remove(102);
                }
            }
        }
    }
}
