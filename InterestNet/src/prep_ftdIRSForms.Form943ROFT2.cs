/*
 * Builds an empty, typed DataTable whose schema holds one record key, six monthly totals, a
 * 31-slot day grid for each of months seven through twelve, and a year column. Create943ROFT2 only
 * defines columns and adds no rows, so any code that fills or reads the table relies on the exact
 * names, types and ordinals set here. Columns are added in a fixed order: rpt_link, then Month7Tot
 * to Month12Tot, then all 31 day columns of month 7, then those of month 8 and so on to month 12,
 * and cal_year last, for 194 columns in all. Because the method is private, it can be called only
 * from members of prep_ftdIRSForms.
 */
namespace InterestNet
{
	
	
	internal partial class prep_ftdIRSForms : global::System.IDisposable {

		/// <summary>
		/// Builds a fresh table on every call, so two callers never share a schema object or rows.
		/// No primary key, unique constraint or expression column is set, so the table accepts any
		/// number of rows, including repeated rpt_link values.
		/// </summary>
		private global::System.Data.DataTable Create943ROFT2()
		{
			// Every column added below keeps the DataColumn defaults: AllowDBNull is true and
			// DefaultValue is DBNull.Value. A row created with NewRow and added without setting a
			// column therefore holds DBNull.Value there, not 0 or 0.0. Readers must test for
			// DBNull before casting, or the cast throws InvalidCastException.
			global::System.Data.DataTable dataTable = new global::System.Data.DataTable();
			// Type.GetType with a namespace-qualified core type name resolves to typeof(int) here
			// and typeof(double) in the lines below. A misspelled name returns null instead of a
			// Type, and adding a column with a null data type throws rather than creating an
			// untyped column. rpt_link takes ordinal 0.
			dataTable.Columns.Add("rpt_link", global::System.Type.GetType("System.Int32"));
			// The six month totals take ordinals 1 to 6, from Month7Tot through Month12Tot. Like
			// the day columns they are Double, so amounts use binary floating point. For example,
			// storing 0.1 + 0.2 reads back as 0.30000000000000004, so any comparison or display of
			// these values has to round explicitly.
			dataTable.Columns.Add("Month7Tot", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("Month8Tot", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("Month9Tot", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("Month10Tot", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("Month11Tot", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("Month12Tot", global::System.Type.GetType("System.Double"));
			// Day columns are named mn{month}day{day}, with month 7 to 12 and day 1 to 31. Each
			// month block has exactly 31 columns, so the ordinal of any day column is 7 + (month -
			// 7) * 31 + (day - 1). For example, mn7day1 is 7 + 0 + 0 = 7, and mn7day31 is 7 + 0 +
			// 30 = 37. Adding or removing a column anywhere above this point shifts every later
			// ordinal and breaks any code that reads these columns by index.
			dataTable.Columns.Add("mn7day1", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day2", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day3", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day4", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day5", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day6", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day7", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day8", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day9", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day10", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day11", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day12", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day13", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day14", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day15", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day16", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day17", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day18", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day19", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day20", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day21", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day22", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day23", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day24", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day25", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day26", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day27", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day28", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day29", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day30", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn7day31", global::System.Type.GetType("System.Double"));
			// The month 8 block starts right after the 31 month-7 columns, so mn8day1 is at
			// ordinal 7 + 1 * 31 + 0 = 38 and mn8day31 at 68.
			dataTable.Columns.Add("mn8day1", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day2", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day3", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day4", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day5", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day6", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day7", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day8", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day9", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day10", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day11", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day12", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day13", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day14", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day15", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day16", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day17", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day18", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day19", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day20", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day21", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day22", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day23", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day24", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day25", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day26", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day27", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day28", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day29", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day30", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn8day31", global::System.Type.GetType("System.Double"));
			// The month 9 block starts at ordinal 7 + 2 * 31 = 69 with mn9day1 and ends at 99 with
			// mn9day31.
			dataTable.Columns.Add("mn9day1", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day2", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day3", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day4", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day5", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day6", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day7", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day8", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day9", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day10", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day11", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day12", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day13", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day14", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day15", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day16", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day17", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day18", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day19", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day20", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day21", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day22", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day23", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day24", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day25", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day26", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day27", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day28", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day29", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn9day30", global::System.Type.GetType("System.Double"));
			// Every block has 31 slots whatever the month's length, so a day-31 column exists for
			// this month too. This keeps the ordinal formula the same for all six months. Like
			// every other column, it holds DBNull.Value in any row where no value is assigned.
			dataTable.Columns.Add("mn9day31", global::System.Type.GetType("System.Double"));
			// The month 10 block starts at ordinal 7 + 3 * 31 = 100 with mn10day1 and ends at 130
			// with mn10day31.
			dataTable.Columns.Add("mn10day1", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day2", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day3", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day4", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day5", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day6", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day7", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day8", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day9", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day10", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day11", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day12", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day13", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day14", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day15", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day16", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day17", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day18", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day19", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day20", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day21", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day22", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day23", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day24", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day25", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day26", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day27", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day28", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day29", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day30", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn10day31", global::System.Type.GetType("System.Double"));
			// The month 11 block starts at ordinal 7 + 4 * 31 = 131 and ends at 161. It has the
			// same fixed 31 slots, including mn11day31.
			dataTable.Columns.Add("mn11day1", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day2", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day3", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day4", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day5", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day6", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day7", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day8", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day9", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day10", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day11", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day12", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day13", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day14", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day15", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day16", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day17", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day18", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day19", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day20", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day21", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day22", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day23", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day24", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day25", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day26", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day27", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day28", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day29", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day30", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn11day31", global::System.Type.GetType("System.Double"));
			// The month 12 block starts at ordinal 7 + 5 * 31 = 162 with mn12day1, and the grid
			// ends with mn12day31 at 7 + 5 * 31 + 30 = 192.
			dataTable.Columns.Add("mn12day1", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day2", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day3", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day4", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day5", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day6", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day7", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day8", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day9", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day10", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day11", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day12", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day13", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day14", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day15", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day16", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day17", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day18", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day19", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day20", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day21", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day22", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day23", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day24", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day25", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day26", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day27", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day28", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day29", global::System.Type.GetType("System.Double"));
			dataTable.Columns.Add("mn12day30", global::System.Type.GetType("System.Double"));
			// This is the last day column. Its ordinal, 192, confirms the count: 1 key, 6 totals
			// and 6 * 31 = 186 day columns come to 193 columns before cal_year.
			dataTable.Columns.Add("mn12day31", global::System.Type.GetType("System.Double"));
            // cal_year is an Int32 and lands at ordinal 193, after the whole grid, so adding it
            // does not move any day or total column. Name lookups on DataTable columns ignore case
            // when no two names differ only by case. Adding another column whose name matches an
            // existing one, ignoring case, throws DuplicateNameException.
            dataTable.Columns.Add("cal_year", global::System.Type.GetType("System.Int32"));
            // AcceptChanges commits pending row changes, and the table has no rows at this point,
            // so the returned table has zero rows. Rows the caller adds later start with RowState
            // Added and stay that way until a further AcceptChanges call on the table or the row.
            dataTable.AcceptChanges();
			// The caller receives the only reference to this new table and owns it. DataTable
			// derives from MarshalByValueComponent and is IDisposable, so the caller decides when
			// to dispose it. The 194-column schema is complete at this point, and the caller can
			// add rows under it.
			return dataTable;		
		}
       
    }
}
#pragma warning restore 1591
