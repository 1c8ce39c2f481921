using System;
using System.Diagnostics;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using InterestNet;
using InterestNetSingleton;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Tab and Enter typed (real X key presses, xdotool) into an open grid cell of a 013 screen, from the program's
    /// start. The keys go through a message loop of Application.Run, as the program's own do: Mono's
    /// Application.DoEvents hands a key to the focused control without the ProcessCmdKey pass up its parents.
    /// </summary>
    public class TypedGridKeysTests
    {
        static void Pump(int ms)
        {
            var loop = new ApplicationContext();
            using (var timer = new Timer { Interval = ms })
            {
                timer.Tick += (s, e) => loop.ExitThread();   // again on each tick: a message box's loop may take the first
                timer.Start();
                Application.Run(loop);
            }
        }

        static void XdoTool(string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                while (!p.HasExited) Pump(20);
            Pump(300);
        }

        /// <summary>The IRS query of the master-file import (a licensed feature: set in memory, as a licence sets it).</summary>
        [Fact]
        public void IrsQueryPeriodsTypedIntoANewRowAreTakenWithTabAndEnter()
        {
            new InterestNetStartTests();
            using (Mainform2 main = InterestNetStartTests.NewMain())
            {
                main.Show();
                IntNetAppObj.Instance.Features.Add(102);
                Func<string> dialog = InterestNetStartTests.AnswerNextDialog();
                try
                {
                    Assert.True(Menu(main, "ImpIDRS"));
                    ImportIRSQueryDefCtrl query = main.IC.ImportIRSQueryDef;
                    var grid = Field<FpSpread>(query, "sprdQuery");
                    Pump(300);
                    XdoTool("mousemove --sync " + (main.Left + main.Width / 2) + " " + (main.Top + main.Height / 2));
                    ((Button)query.Controls.Find("btnAdd", true)[0]).PerformClick();
                    grid.ActiveSheet.Cells[1, 1].Value = "12-3456789";
                    grid.ActiveSheet.Cells[1, 3].Value = "Form 1120";
                    grid.ActiveSheet.SetActiveCell(1, 4);
                    grid.Focus();
                    grid.StartCellEditing();
                    Pump(100);
                    XdoTool("type --delay 60 2023/12");
                    XdoTool("key Tab");
                    Assert.Equal("2023/12", query.ImpQuery[1].perFrom);
                    Assert.Equal(5, grid.ActiveSheet.ActiveColumnIndex);   // the To cell, its box open (the grid edits on arrival)
                    XdoTool("type --delay 60 202403");
                    XdoTool("key Return");
                    Assert.Equal("2024/03", query.ImpQuery[1].perTo);
                    Assert.False(grid.EditMode);
                    Assert.Null(dialog());
                }
                finally
                {
                    IntNetAppObj.Instance.Features.Remove(102);
                }
            }
        }
    }
}
