using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using InterestNetSingleton;
using Pabo.Calendar;

namespace InterestNet
{
   public partial class FTDHolidayCtrl : UserControl
   {
      #region Constants

      private const int _minYear = 1993;
      private const int _maxYear = 2050;

      #endregion

      #region delegates

      public delegate void CloseDlgt(Control ctrl);
      public event CloseDlgt Close;

      #endregion

      #region Private Attributes

      private int _jurCD;
      private int _year;
      private int _month;
      private IntNetAppObj _ind;
      private bool _loading;
      private int _today;
      private bool monthScrolClick;
      #endregion

      #region Public Members

      public int JurCD { get { return _jurCD; } set { _jurCD = value; } }
      public int Year { get { return _year; } set { _year = value; } }
      public int Month { get { return _month; } set { _month = value; } }

      #endregion

      #region Constructors

      public FTDHolidayCtrl()
      {
         InitializeComponent();

         // Uses "buttonClose2.bmp" for consistency
         ButtonIconsizer.SizeIcons(this);
         _ind = IntNetAppObj.Instance;
      }

      #endregion

      #region public methods

      public void LoadControl()
      {
         // Keeps the SelectedIndexChanged handlers idle while the lists are bound and the calendar
         // is first positioned.
         _loading = true;

         if (_jurCD == 0)
         {  // Default to the FEDERAL jurisdiction
            _jurCD = 1;
         }

         LoadListBoxes();

         // Get the day of the current month to use when moving from year to year.  This will be set to the 
         // Last day of the selected month if the date is after the last day of the new month.
         _today = DateTime.Now.Day;

         xMCHolidays.SelectionMode = mcSelectionMode.One;

         xMCHolidays.MinDate = new DateTime(_minYear, 1, 1);
         xMCHolidays.MaxDate = new DateTime(_maxYear, 12, 31);

         // _year and _month must be set before this call, with _month from 1 to 12, or the
         // DateTime constructor throws. SelectDate moves the calendar to that month, and
         // ClearSelection then leaves no day highlighted.
         xMCHolidays.SelectDate(new DateTime(_year, _month, GetDay()));
         xMCHolidays.ClearSelection();  // Clear the current selection

         // Reads the jurisdiction from cmbJurs, which at this point shows the requested
         // jurisdiction.
         this.cmbJurs.SelectedValue = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).Abbr;
         SetHolidays();

         // Cleared before the combo values are set, so the handlers below do run. Selecting the
         // same jurisdiction again changes nothing, and selecting the year refreshes the note in
         // label2.
         _loading = false;

         this.cmbJurs.SelectedValue = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).Abbr;

         if (_year.Between(_minYear, _maxYear))
         {
            cmbYear.SelectedValue = _year;
         }
         else
         {
            cmbYear.SelectedValue = DateTime.Now.Year;
         }

         if (_year.Between(_minYear, _maxYear))
         {
            sbYears.Value = _year;
         }
         else
         {
            sbYears.Value = DateTime.Now.Year;
         }

         cmbMonth.SelectedValue = _month;
         sbMonths.Value = _month;
      }

      #endregion

      #region private methods

      /// <summary>
      /// Returns the day captured at load, capped at the last day of _year/_month. For example, a
      /// load on the 31st gives 29 for February 2024 and 30 for April.
      /// </summary>
      private int GetDay()
      {
         int retVal;

         DateTime date1 = new DateTime(_year, _month, 1);
         // Going to the first of the next month and back one day gives the last day of the month,
         // including December and leap years.
         DateTime date2 = date1.AddMonths(1);

         retVal = date2.AddDays(-1).Day;

         if (_today.Between(1, retVal))
            return _today;
         else
            return retVal;
      }

      private void LoadListBoxes()
      {
         // Create a local datatable to populate the jurisdiction drop down list.  
         DataTable jurTable = new DataTable("jur");
         jurTable.Columns.Add("Desc", typeof(string));
         jurTable.Columns.Add("Abbr", typeof(string));
         jurTable.Rows.Add("Federal", "FED");
         jurTable.Rows.Add("Alabama", "AL");
         jurTable.Rows.Add("Alaska", "AK");
         jurTable.Rows.Add("Arizona", "AZ");
         jurTable.Rows.Add("Arkansas", "AR");
         jurTable.Rows.Add("California", "CA");
         jurTable.Rows.Add("Colorado", "CO");
         jurTable.Rows.Add("Connecticut", "CT");
         jurTable.Rows.Add("Delaware", "DE");
         jurTable.Rows.Add("District of Columbia", "DC");
         jurTable.Rows.Add("Florida", "FL");
         jurTable.Rows.Add("Georgia", "GA");
         jurTable.Rows.Add("Hawaii", "HI");
         jurTable.Rows.Add("Idaho", "ID");
         jurTable.Rows.Add("Illinois", "IL");
         jurTable.Rows.Add("Indiana", "IN");
         jurTable.Rows.Add("Iowa", "IA");
         jurTable.Rows.Add("Kansas", "KS");
         jurTable.Rows.Add("Kentucky", "KY");
         jurTable.Rows.Add("Lousiana", "LA");
         jurTable.Rows.Add("Maine", "ME");
         jurTable.Rows.Add("Maryland", "MD");
         jurTable.Rows.Add("Massachusetts", "MA");
         jurTable.Rows.Add("Michigan", "MI");
         jurTable.Rows.Add("Minnesota", "MN");
         jurTable.Rows.Add("Mississippi", "MS");
         jurTable.Rows.Add("Missouri", "MO");
         jurTable.Rows.Add("Montana", "MT");
         jurTable.Rows.Add("Nebraska", "NE");
         jurTable.Rows.Add("Nevada", "NV");
         jurTable.Rows.Add("New Hampshire", "NH");
         jurTable.Rows.Add("New Jersey", "NJ");
         jurTable.Rows.Add("New Mexico", "NM");
         jurTable.Rows.Add("New York", "NY");
         jurTable.Rows.Add("North Carolina", "NC");
         jurTable.Rows.Add("North Dakota", "ND");
         jurTable.Rows.Add("Ohio", "OH");
         jurTable.Rows.Add("Oklahoma", "OK");
         jurTable.Rows.Add("Oregon", "OR");
         jurTable.Rows.Add("Pennsylvania", "PA");
         jurTable.Rows.Add("Rhode Island", "RI");
         jurTable.Rows.Add("South Carolina","SC");
         jurTable.Rows.Add("South Dakota","SD");
         jurTable.Rows.Add("Tennessee", "TN");
         jurTable.Rows.Add("Texas", "TX");
         jurTable.Rows.Add("Utah", "UT");
         jurTable.Rows.Add("Vermont", "VT");
         jurTable.Rows.Add("Virginia", "VA");
         jurTable.Rows.Add("Washington", "WA");
         jurTable.Rows.Add("West Virginia", "WV");
         jurTable.Rows.Add("Wisconsin", "WI");
         jurTable.Rows.Add("Wyoming", "WY");

         jurTable.AcceptChanges();

         cmbJurs.DataSource = jurTable;
         cmbJurs.ValueMember = "Abbr";
         cmbJurs.DisplayMember = "Desc";

         // Create a local datatable to populate the year drop down list.
         DataTable yrTable = new DataTable("Yr");
         yrTable.Columns.Add("Year", typeof(string));
         yrTable.Columns.Add("YearVal", typeof(int));

         // Bounds are inclusive, giving 58 rows from 1993 through 2050. Keep this range in step
         // with MinDate/MaxDate and the year scroll bar.
         for (int i = _minYear; i < _maxYear + 1; i++)
         {
            yrTable.Rows.Add(i.ToString(), i);
         }

         yrTable.AcceptChanges();

         cmbYear.DataSource = yrTable;
         cmbYear.DisplayMember = "Year";
         cmbYear.ValueMember = "YearVal";

         // Create a local datatable to populate the month drop down list.
         DataTable mnTable = new DataTable("Mn");
         mnTable.Columns.Add("Month", typeof(string));
         mnTable.Columns.Add("MonthVal", typeof(int));

         this.sbYears.Maximum = _maxYear;
         this.sbYears.Minimum = _minYear;

         for (int i = 1; i < 13; i += 1)
         {
            // The name is the second word of the current culture's long date. In en-US, "Friday,
            // January 1, 1993" gives "January". _year must already be a valid year here.
            var MonthName = new DateTime(_year, i, 1).ToLongDateString();
            var monthArray = MonthName.Split(' ');
            mnTable.Rows.Add(monthArray[1], i);
         }

         mnTable.AcceptChanges();

         cmbMonth.DataSource = mnTable;
         cmbMonth.DisplayMember = "Month";
         cmbMonth.ValueMember = "MonthVal";

         // With LargeChange 1, the user can reach every value from 1 to 12.
         this.sbMonths.Maximum = 12;
         this.sbMonths.Minimum = 1;
      }

      #endregion

      #region events

      private void cmbMonth_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (_loading) return;

         _month = (int)cmbMonth.SelectedValue;
         xMCHolidays.SelectDate(new DateTime(_year, _month, GetDay()));
         xMCHolidays.ClearSelection();  // Clear the current selection
      }

      private void cmbJurs_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (_loading) return;
         SetHolidays();
      }

      private void cmbYear_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (_loading) return;

         _year = (int)cmbYear.SelectedValue;

         // Changed per request dated 11/16/11.  The actual date of implementation defaults to 0001/01/01,
         // so this note is displayed for year 2012.  Any year modified by the user will need to have the
         // MaintDate set and take this above label out of play.
         if (_year >= 2012)
         {
            label2.Text = "NOTE: Starting in 2012 State Holidays are no longer acknowledged for FTD penalty purposes.";
            if (_year == 2012)
            {
               label2.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
               label2.ForeColor = System.Drawing.SystemColors.ControlText;
            }
         }
         else
         {
            label2.Text = "NOTE:  Prior to 1993, all FTD related deposits were allowed 4 grace days rather than specific holidays.";

            label2.ForeColor = System.Drawing.SystemColors.ControlText;
         }

         xMCHolidays.SelectDate(new DateTime(_year, _month, GetDay()));
         xMCHolidays.ClearSelection();  // Clear the current selection
      }

      private void sbYears_Scroll(object sender, ScrollEventArgs e)
      {
         if (_loading)
            return;

         // Only the direction of the scroll is used. Each event moves one year, however far the
         // thumb was dragged, and the move stops at 1993 and 2050.
         if (e.NewValue < e.OldValue)
         {
            if (_year > _minYear)
            {
               _year -= 1;
               xMCHolidays.SelectDate(new DateTime(_year, _month, GetDay()));
               xMCHolidays.ClearSelection();  // Clear the current selection
               cmbYear.SelectedValue = _year;
               sbYears.Value = _year;
            }
         }
         else if (e.NewValue > e.OldValue)
         {
            if (_year < _maxYear)
            {
               _year += 1;
               xMCHolidays.SelectDate(new DateTime(_year, _month, GetDay()));
               xMCHolidays.ClearSelection();  // Clear the current selection
               cmbYear.SelectedValue = _year;
               sbYears.Value = _year;
            }
         }

         if (sbYears.Value != _year)
         {  // If we don't do this the user can store bang a blank out and the scroller is out of synch.
            sbYears.Value = _year;
         }
      }

      private void sbMonths_Scroll(object sender, ScrollEventArgs e)
      {
         if (_loading)
            return;

         // If the user clicks the scroll button, an event is raised for each scroll up/down(obviously).  However,
         // this creates a problem when incrementing the month; since the value transition is 11 to 1.  This causes the
         // else to be fired erroneously.  Also causes an issue on 1 to 12 transition.
         if (monthScrolClick)
         {
            monthScrolClick = false;
            return;
         }

         // Value 1 counts as a step back even when it is not lower than the old value. For
         // example, a step back from January 1994 shows December 1993. January 1993 stays where it
         // is.
         if (e.NewValue < e.OldValue ||
            (e.NewValue == 1))
         {
            if (_month == 1 && _year > _minYear)
            {
               _month = 12;

               _year -= 1;

               cmbYear.SelectedValue = _year;
               sbYears.Value = _year;
            }
            else if (_month > 1)
            {
               _month -= 1;
            }

            xMCHolidays.SelectDate(new DateTime(_year, _month, GetDay()));
            xMCHolidays.ClearSelection();  // Clear the current selection
            cmbMonth.SelectedValue = _month;
            // Set before the Value is assigned, so the next Scroll event is ignored once.
            monthScrolClick = true;
            sbMonths.Value = _month;
         }
         else if (e.NewValue > e.OldValue ||
                  (e.NewValue == 12))
         {
            // Value 12 counts as a step forward. December 2050 stays where it is.
            if (_month == 12 && _year < _maxYear)
            {
               _month = 1;

               _year += 1;

               cmbYear.SelectedValue = _year;
               sbYears.Value = _year;
            }
            else if (_month < 12)
            {
               _month += 1;
            }

            xMCHolidays.SelectDate(new DateTime(_year, _month, GetDay()));
            xMCHolidays.ClearSelection();  // Clear the current selection
            cmbMonth.SelectedValue = _month;
            // Same one-event skip as on the backward branch.
            monthScrolClick = true;
            sbMonths.Value = _month;
         }

         if (sbMonths.Value != _month)
         {  // If we don't do this the user can store bang a blank out and the scroller is out of synch.
            sbMonths.Value = _month;
         }
      }
      #endregion

      private void SetHolidays()
      {
         // Every abbreviation in the jurisdiction list needs a row in JurisDef, or the [0] index
         // throws.
         this._jurCD = (int)(_ind.JurInt.JurisDef.Select("Abbr='" +
                            this.cmbJurs.SelectedValue.ToString() + "'"))[0]["JurCD"];

         TypedDataSets.StaticINData.HolidaysDataTable d = new TypedDataSets.StaticINData.HolidaysDataTable();

         // Federal holidays (JurCD 1) are always included. For FED the filter becomes "in (1,1)",
         // so each holiday is still taken once.
         foreach (DataRow row in _ind.StaticINData.Holidays.Select("JurCD in (1," + this._jurCD.ToString() + ")"))
         {
            TypedDataSets.StaticINData.HolidaysRow h = (TypedDataSets.StaticINData.HolidaysRow)row;
            d.ImportRow(h);
         }
         d.AcceptChanges();

         var aryItems = new DateItem[d.Count()];

         // On the first call this list holds only the one-item placeholder, so there is nothing to
         // remove.
         if (holidayList.Count() > 1)
         {
            for (int i = 0; i < holidayList.Count(); i++)
            {
               xMCHolidays.RemoveDateInfo(holidayList[i]);
            }
         }

         for (int i = 0; i < d.Count(); i++)
         {
            aryItems[i] = new DateItem();
            aryItems[i].Date = DataUtil.IntDateToDateTime(d[i].HolidayDate);

            // Federal holidays are highlighted in green while state holidays are highlighted in yellow.
            if (d[i].JurCD == 1)
            {
               aryItems[i].BackColor1 = Color.LightGreen;
            }
            else
            {
               aryItems[i].BackColor1 = Color.Yellow;
            }
         }

         xMCHolidays.AddDateInfo(aryItems);

         // Kept so the next call can remove these items before adding the set for the new
         // jurisdiction.
         holidayList = aryItems;
      }

      private void btnNoticeCancel_Click(object sender, EventArgs e)
      {
         // A handler must be attached to Close before this button is used. The control passes null
         // rather than itself.
         this.Close(null);
      }

      /// <summary>
      /// The one-item placeholder makes the first SetHolidays call skip the removal loop.
      /// </summary>
      DateItem[] holidayList = new DateItem[1] { new DateItem() };
   }
}
