using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using IxdaRix;
using Xunit;

namespace Tests
{
    /// <summary>Focus moves between windows, so these run alone, after the parallel tests.</summary>
    [CollectionDefinition("IxdaRix focus", DisableParallelization = true)]
    public class IxdaRixFocusCollection { }

    /// <summary>005 IxdaRix: date boxes, date/period/IRC cell types in a grid, controls on a form (under Xvfb).</summary>
    [Collection("IxdaRix focus")]
    public class IxdaRixTests : IDisposable
    {
        // DMIDateBox replaces the thread's culture; put it back after each test.
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// _other sits inside the form's 400-pixel height, so it is shown with the form and can
        /// take focus away from the control under test.
        /// </summary>
        private readonly Form _form = new Form { Size = new Size(500, 400) };
        private readonly TextBox _other = new TextBox { Top = 360 };

        public IxdaRixTests()
        {
            // The form is shown and its messages pumped once per test, before anything asks for
            // focus or starts editing a cell; Focus does nothing on a control that is not visible.
            _form.Controls.Add(_other);
            _form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            _form.Dispose();
            // xUnit calls Dispose even after a failed assertion, so the next test always starts
            // under the class's original culture.
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        private void Leave()
        {
            // Moving focus to another control is what commits typed text, in the date box and in
            // the period cell alike; DoEvents lets the focus change and its events run before the
            // caller asserts.
            _other.Focus();
            Application.DoEvents();
        }

        private FpSpread Grid(ICellType cellType)
        {
            FpSpread grid = new FpSpread { Size = new Size(400, 200) };
            // Two rows so a test can put a good value in row 0 and a bad one in row 1 without the
            // bad one touching the good.
            SheetView sheet = new SheetView { RowCount = 2, ColumnCount = 1 };
            sheet.Columns[0].CellType = cellType;
            grid.Sheets.Add(sheet);
            _form.Controls.Add(grid);
            Application.DoEvents();
            return grid;
        }

        private static void Edit(FpSpread grid, int row, string text)
        {
            grid.ActiveSheet.SetActiveCell(row, 0);
            grid.Focus();
            grid.StartCellEditing();
            // The editing control only exists once the edit-start messages are pumped; the text is
            // left uncommitted for the caller to finish with StopCellEditing or Leave.
            Application.DoEvents();
            grid.EditingControl.Text = text;
        }

        [Fact]
        public void DateBoxTakesTypedDateOnLeaveAndReportsABadOne()
        {
            DMIDateBox box = new DMIDateBox();
            _form.Controls.Add(box);
            string message = null;
            box.DmiInvalidDate += (s, e) => message = e.Message;

            box.Focus();
            box.Text = "03/15/2024";
            Leave();
            Assert.Equal(new DateTime(2024, 3, 15), box.DateTime);
            // A valid date still raises DmiInvalidDate, with "OK" as its message.
            Assert.Equal("OK", message);

            box.Focus();
            box.Text = "02/30/2024";
            Leave();
            Assert.Equal("Invalid date", message);
            // A rejected date leaves the last good value in place.
            Assert.Equal(new DateTime(2024, 3, 15), box.DateTime);

            // TextDate checks the range as it is set, without leaving the box.
            box.TextDate = "01/01/1950";
            Assert.StartsWith("Date entered is below the minimum date", message);
        }

        [Fact]
        public void DateBoxShowsDatesSetInCodeUnderDayFirstCultures()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            DMIDateBox box = new DMIDateBox { IntDateYYYYMMDD = 20240315 };
            // 20240315 shows in the culture's own pattern, here day first with dots.
            Assert.Equal("15.03.2024", box.Text);

            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            DMIDateBox period = new DMIDateBox { PeriodValue = true, IntDateYYYYMMDD = 20100401 };
            // A period drops the day and keeps the year-slash-month form even under en-GB.
            Assert.Equal("2010/04", period.Text);
        }

        [Fact]
        public void DateCellTypeFormatsAndParsesThroughTheGrid()
        {
            DMIDateTimeCellType type = new DMIDateTimeCellType { DateTimeFormat = DateTimeFormat.UserDefined, UserDefinedFormat = "MM/dd/yyyy" };
            bool changed = false, error = false;
            type.dateChange += () => changed = true;
            // OR-ing means a later false report cannot clear an earlier error.
            type.dateError += e => error |= e;
            FpSpread grid = Grid(type);
            SheetView sheet = grid.ActiveSheet;
            sheet.Cells[0, 0].Value = new DateTime(2024, 3, 5);
            Assert.Equal("03/05/2024", sheet.Cells[0, 0].Text);

            // Month first with a two-digit year: "1/2/24" is 2 January 2024.
            Edit(grid, 0, "1/2/24");
            grid.StopCellEditing();
            Assert.Equal(new DateTime(2024, 1, 2), sheet.Cells[0, 0].Value);
            Assert.True(changed);

            Edit(grid, 1, "13/45/24");
            grid.StopCellEditing();
            Assert.True(error);
            // Bad text keeps the grid in edit mode and stores nothing.
            Assert.True(grid.EditMode);
            Assert.Null(sheet.Cells[1, 0].Value);
        }

        [Fact]
        public void DateCellTypeStoresMonthFirstTextUnderADayFirstCulture()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            DMIDateTimeCellType type = new DMIDateTimeCellType();
            bool changed = false;
            type.dateChange += () => changed = true;
            FpSpread grid = Grid(type);
            // Month-first text is read as March 15 even though en-GB puts the day first.
            Edit(grid, 0, "03/15/2024");
            grid.StopCellEditing();
            Assert.Equal(new DateTime(2024, 3, 15), grid.ActiveSheet.Cells[0, 0].Value);

            // Row 0 has already set the flag.
            changed = false;
            Edit(grid, 1, "");
            grid.StopCellEditing();
            Assert.False(changed);
        }

        [Fact]
        public void SecondDateCellTypeParsesTwoDigitYearThroughCells()
        {
            FpSpread grid = Grid(new QUAMERADateTimeCellType2());
            // Setting Text parses through the cell type without an edit; "24" becomes 2024 and
            // "05" 2005.
            grid.ActiveSheet.Cells[0, 0].Text = "03/05/24";
            Assert.Equal(new DateTime(2024, 3, 5), grid.ActiveSheet.Cells[0, 0].Value);
            Assert.Equal("03/05/2024", grid.ActiveSheet.Cells[0, 0].Text);
            grid.ActiveSheet.Cells[1, 0].Text = "03/05/05";
            Assert.Equal(new DateTime(2005, 3, 5), grid.ActiveSheet.Cells[1, 0].Value);
            grid.ActiveSheet.Cells[1, 0].Text = "02/30/2024";
            // An impossible date stores DateTime.MinValue rather than null.
            Assert.Equal(DateTime.MinValue, grid.ActiveSheet.Cells[1, 0].Value);
        }

        [Fact]
        public void PeriodCellTypeKeepsAValidPeriodAndRejectsMonth13()
        {
            IRSPeriodCellType type = new IRSPeriodCellType();
            FpSpread grid = Grid(type);
            Edit(grid, 0, "2023/07");
            Leave();
            Assert.Equal("2023/07", grid.ActiveSheet.Cells[0, 0].Value);

            Edit(grid, 1, "2023/13");
            Leave();
            // Month 13 is flagged on the cell type and the cell stays empty.
            Assert.Equal(PeriodErrorType.InvalidMonth, type.PeriodError);
            Assert.Null(grid.ActiveSheet.Cells[1, 0].Value);
        }

        [Fact]
        public void IrcCellTypeEditsCodeAndSubsections()
        {
            FpSpread grid = Grid(new QUAMERAPrimaryIRCCellType());
            // The value is one semicolon-separated string, code first; it reaches the editor and
            // comes back unchanged.
            grid.ActiveSheet.Cells[0, 0].Value = "6621;a;1;b;2";
            grid.ActiveSheet.SetActiveCell(0, 0);
            grid.StartCellEditing();
            Assert.Equal("6621;a;1;b;2", grid.EditingControl.Text);
            grid.EditingControl.Text = "6651;1;23;4;56789";
            grid.StopCellEditing();
            Assert.Equal("6651;1;23;4;56789", grid.ActiveSheet.Cells[0, 0].Value);
        }

        [Fact]
        public void ControlsShowOnAForm()
        {
            Control[] controls = { new LabelGradient { Text = "x" }, new PanelGradient(), new BorderColorTextBox { Text = "1" },
                new BorderColorDateBox(), new NumericTextBox(), new QUAMERAPrimaryIRCSubsec() };
            foreach (Control c in controls) _form.Controls.Add(c);
            // One pump has to be enough for every control to be visible with a handle;
            // DrawToBitmap then runs each one's paint path.
            Application.DoEvents();
            using (Bitmap bmp = new Bitmap(200, 100))
                foreach (Control c in controls)
                {
                    Assert.True(c.Visible && c.IsHandleCreated);
                    c.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 100));
                }
        }
    }
}
