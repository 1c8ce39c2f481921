using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using InterestNet;
using InterestNetSingleton;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Dates typed key by key into a 013 screen's date box (005's DMIDateBox, which asks user32 for its caret), from
    /// the program's start; the keys are real X key presses (xdotool), sent to the window under the pointer.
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
                object nav = typeof(Mainform2).GetField("FormNavigation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                nav.GetType().GetMethod("MainformMenu_SelectionClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(nav, new object[] { "DayCntr" });
                Form counter = IntNetAppObj.Instance.DayCounterForm;
                var screen = counter.Controls.OfType<DayCounterUtilityCtrl>().Single();
                Control start = screen.Controls.Find("mtstartdate", true)[0], days = screen.Controls.Find("txtNumdays", true)[0];
                var seen = new List<string>();
                var answer = new System.Windows.Forms.Timer { Interval = 100 };
                answer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box == null) return;
                    seen.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                    box.DialogResult = DialogResult.OK;
                };
                answer.Start();
                try
                {
                    Pump(300);
                    XdoTool("mousemove --sync " + (counter.Left + counter.Width / 2) + " " + (counter.Top + counter.Height / 2));
                    start.Focus();
                    Pump(100);
                    XdoTool("type --delay 60 02302024");
                    Assert.Equal("02/30/2024", start.Text);
                    days.Focus();
                    Pump(500);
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
                }
                finally
                {
                    answer.Dispose();
                    counter.Dispose();
                }
            }
        }
    }
}
