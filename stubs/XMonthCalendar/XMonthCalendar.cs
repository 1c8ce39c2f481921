// Stand-in for the Pabo.Calendar month calendar control: not the real library. XMonthCalendar
// draws one month (ActiveMonth) as a grid of days under a header and weekday names, fills the days
// of its DateItems with their BackColor1, outlines the selected day, and selects a day on a click.
// The style parts (Header, Footer, Month, Weekdays, Weeknumbers) hold the fonts and colours used.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Pabo.Calendar
{
    /// <summary>
    /// Keeps every look and selection setting as plain state and reads it only while painting or
    /// handling a click. ImageList, the Weeknumbers font and Month.TextFont are stored but never
    /// read, and the control raises no click or selection events of its own, whereas the Pabo
    /// control does. A day becomes selected only through SelectDate or a click, and SelectDate
    /// ignores any date outside MinDate to MaxDate.
    /// </summary>
    public enum mcSelectionMode { None, One }

    /// <summary>A marked date: its day is filled with BackColor1.</summary>
    public class DateItem
    {
        public DateItem()
        {
            BackColor1 = Color.Empty;
        }

        public DateTime Date { get; set; }
        public Color BackColor1 { get; set; }
    }

    /// <summary>The month shown.</summary>
    public class ActiveMonth
    {
        private readonly XMonthCalendar _owner;
        private int _month = DateTime.Today.Month;
        private int _year = DateTime.Today.Year;

        internal ActiveMonth(XMonthCalendar owner)
        {
            _owner = owner;
        }

        public int Month
        {
            get { return _month; }
            set { if (value >= 1 && value <= 12) { _month = value; _owner.Invalidate(); } }
        }

        public int Year
        {
            get { return _year; }
            set { if (value >= 1 && value <= 9998) { _year = value; _owner.Invalidate(); } }
        }
    }

    public class Header
    {
        public Header() { Font = Control.DefaultFont; TextColor = Color.White; BackColor = Color.SteelBlue; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
    }

    public class Footer
    {
        public Footer() { Font = Control.DefaultFont; }
        public Font Font { get; set; }
    }

    public class Weekdays
    {
        public Weekdays() { Font = Control.DefaultFont; }
        public Font Font { get; set; }
    }

    public class Weeknumbers
    {
        public Weeknumbers() { Font = Control.DefaultFont; }
        public Font Font { get; set; }
    }

    public class Month
    {
        public Month() { DateFont = Control.DefaultFont; TextFont = Control.DefaultFont; }
        public Image BackgroundImage { get; set; }
        public Font DateFont { get; set; }
        public Font TextFont { get; set; }
    }

    public class XMonthCalendar : Control
    {
        private readonly List<DateItem> _dateItems = new List<DateItem>();
        private DateTime? _selected;
        private DateTime _minDate = new DateTime(1900, 1, 1);
        private DateTime _maxDate = new DateTime(9998, 12, 31);

        public XMonthCalendar()
        {
            ActiveMonth = new ActiveMonth(this);
            Header = new Header();
            Footer = new Footer();
            Month = new Month();
            Weekdays = new Weekdays();
            Weeknumbers = new Weeknumbers();
            Culture = CultureInfo.CurrentCulture;
            SelectionMode = mcSelectionMode.One;
            ShowHeader = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        public ActiveMonth ActiveMonth { get; private set; }
        public Header Header { get; private set; }
        public Footer Footer { get; private set; }
        public Month Month { get; private set; }
        public Weekdays Weekdays { get; private set; }
        public Weeknumbers Weeknumbers { get; private set; }
        public CultureInfo Culture { get; set; }
        public ImageList ImageList { get; set; }
        public mcSelectionMode SelectionMode { get; set; }
        public bool SelectTrailingDates { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowHeader { get; set; }
        public bool ShowToday { get; set; }
        public bool ShowTrailingDates { get; set; }

        public DateTime MinDate
        {
            get { return _minDate; }
            set { _minDate = value.Date; }
        }

        public DateTime MaxDate
        {
            get { return _maxDate; }
            set { _maxDate = value.Date; }
        }

        /// <summary>Shows the month of date and selects that day, when it lies between MinDate and MaxDate.</summary>
        public void SelectDate(DateTime date)
        {
            if (date.Date < _minDate || date.Date > _maxDate)
            {
                return;
            }
            ActiveMonth.Year = date.Year;
            ActiveMonth.Month = date.Month;
            _selected = date.Date;
            Invalidate();
        }

        public void ClearSelection()
        {
            _selected = null;
            Invalidate();
        }

        public void AddDateInfo(DateItem[] items)
        {
            _dateItems.AddRange(items);
            Invalidate();
        }

        public void RemoveDateInfo(DateItem item)
        {
            _dateItems.Remove(item);
            Invalidate();
        }

        private DateTime FirstShown()
        {
            DateTime first = new DateTime(ActiveMonth.Year, ActiveMonth.Month, 1);
            int offset = ((int)first.DayOfWeek - (int)Culture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
            return first.AddDays(-offset);
        }

        private Rectangle GridArea()
        {
            int top = (ShowHeader ? Header.Font.Height + 8 : 0) + Weekdays.Font.Height + 4;
            int bottom = ShowFooter ? Footer.Font.Height + 6 : 0;
            return new Rectangle(0, top, Width, Math.Max(6, Height - top - bottom));
        }

        private Rectangle DayCell(int index)
        {
            Rectangle grid = GridArea();
            int w = grid.Width / 7, h = grid.Height / 6;
            return new Rectangle(grid.Left + (index % 7) * w, grid.Top + (index / 7) * h, w, h);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            if (Month.BackgroundImage != null)
            {
                g.DrawImage(Month.BackgroundImage, ClientRectangle);
            }
            int y = 0;
            if (ShowHeader)
            {
                Rectangle hdr = new Rectangle(0, 0, Width, Header.Font.Height + 8);
                using (Brush b = new SolidBrush(Header.BackColor)) g.FillRectangle(b, hdr);
                TextRenderer.DrawText(g, new DateTime(ActiveMonth.Year, ActiveMonth.Month, 1).ToString("MMMM yyyy", Culture), Header.Font, hdr, Header.TextColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                y = hdr.Bottom;
            }
            Rectangle grid = GridArea();
            int w = grid.Width / 7;
            for (int i = 0; i < 7; i++)
            {
                DayOfWeek day = (DayOfWeek)(((int)Culture.DateTimeFormat.FirstDayOfWeek + i) % 7);
                TextRenderer.DrawText(g, Culture.DateTimeFormat.GetAbbreviatedDayName(day), Weekdays.Font, new Rectangle(i * w, y, w, grid.Top - y), ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            DateTime date = FirstShown();
            for (int i = 0; i < 42; i++, date = date.AddDays(1))
            {
                bool inMonth = date.Month == ActiveMonth.Month;
                if (!inMonth && !ShowTrailingDates)
                {
                    continue;
                }
                Rectangle cell = DayCell(i);
                foreach (DateItem item in _dateItems)
                {
                    if (item.Date.Date == date && item.BackColor1 != Color.Empty)
                    {
                        using (Brush b = new SolidBrush(item.BackColor1)) g.FillRectangle(b, cell);
                    }
                }
                if (ShowToday && date == DateTime.Today)
                {
                    g.DrawRectangle(Pens.Red, cell.Left + 1, cell.Top + 1, cell.Width - 3, cell.Height - 3);
                }
                if (_selected.HasValue && _selected.Value == date)
                {
                    g.DrawRectangle(SystemPens.Highlight, cell.Left, cell.Top, cell.Width - 1, cell.Height - 1);
                }
                TextRenderer.DrawText(g, date.Day.ToString(Culture), Month.DateFont, cell, inMonth ? ForeColor : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            if (ShowFooter)
            {
                TextRenderer.DrawText(g, DateTime.Today.ToString("d", Culture), Footer.Font, new Rectangle(0, grid.Bottom, Width, Height - grid.Bottom), ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (SelectionMode == mcSelectionMode.None)
            {
                return;
            }
            DateTime date = FirstShown();
            for (int i = 0; i < 42; i++, date = date.AddDays(1))
            {
                if (!DayCell(i).Contains(e.Location))
                {
                    continue;
                }
                if (date.Month != ActiveMonth.Month && !SelectTrailingDates)
                {
                    return;
                }
                SelectDate(date);
                return;
            }
        }
    }
}
