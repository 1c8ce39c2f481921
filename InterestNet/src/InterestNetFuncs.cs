/*
 * Supplies helpers that share state only through InterestNetSingleton.IntNetAppObj.Instance: two
 * small method-number lookup tables, a day counter, a startup routine and a custom dictionary
 * check. The day counter moves a date by calendar days, or by weekdays while skipping a fixed set
 * of holidays. The startup routine loads or creates IntNetStartup.dat in the shared object's
 * SysData folder and replaces that object's Startup data set. The dictionary check creates an
 * empty custom dictionary file in the same folder. A converter turns any sequence of objects into
 * a DataTable, and every class uses the same IDisposable pattern, whose Dispose only sets a flag.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using TypedDataSets;
using System.IO;
using System.Reflection;
using FarPoint.Win.Spread;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using FarPoint.Win.Spread.CellType;
using processINF;
using ReportingUtils;

namespace InterestNet
{
    /// <summary>
    /// Exposes two read-only lookup tables, built once in the constructor, that pair a MethNo with
    /// a description. The getters return the same table instances, so a caller that edits them
    /// changes them for every later reader.
    /// </summary>
    public sealed class GATTnHOTTmeths : IDisposable
    {
        //Track whether Dispose has been called.
        private bool disposed = false;

        private DataTable _gattMeths;
        private DataTable _hotMeths;

        public GATTnHOTTmeths()
        {
            BuildMethTbls();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing argument is not used; both Dispose() and the finalizer only set the flag,
        /// and no field is released here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                disposed = true;

            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~GATTnHOTTmeths()
        {
            Dispose(false);
        }

        public DataTable GATTMeths
        {
            get { return _gattMeths; }
        }

        public DataTable HotMeths
        {
            get { return _hotMeths; }
        }

        /// <summary>
        /// Both tables share the MethNo/sDesc schema, so they can be bound or merged the same way.
        /// MethNo 1 and 2 go to the first table and 3 to the second, so the numbers stay distinct
        /// across the two.
        /// </summary>
        private void BuildMethTbls()
        {
            _gattMeths = new DataTable();
            _gattMeths.Columns.Add("MethNo", typeof(int));
            _gattMeths.Columns.Add("sDesc", typeof(string));

            _hotMeths = new DataTable();
            _hotMeths.Columns.Add("MethNo", typeof(int));
            _hotMeths.Columns.Add("sDesc", typeof(string));

            _gattMeths.Rows.Add(new object[] { 1, "Retain Character (New)" });
            _gattMeths.Rows.Add(new object[] { 2, "Do Not Retain Character (Old)" });
            // AcceptChanges marks the seeded rows Unchanged, so a later GetChanges or RowState
            // check reports only edits made by callers.
            _gattMeths.AcceptChanges();

            _hotMeths.Rows.Add(new object[] { 3, "Default IRS" });
            _hotMeths.AcceptChanges();

        }
    }

    /// <summary>
    /// Computes an end date from a start date and a count of days, and keeps it as a short date
    /// string in EndDate for the caller to read after CountDays returns Success.
    /// </summary>
    public sealed class DayCounter : IDisposable
    {
        //Track whether Dispose has been called.
        private bool disposed = false;

        // ending date after removing no-accrual days
        private string _enddate;

        /// <summary>
        /// Null until a CountDays call succeeds; a call that returns an error leaves the previous
        /// value in place.
        /// </summary>
        public string EndDate
        {
            get { return _enddate; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                disposed = true;

            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~DayCounter()
        {
            Dispose(false);
        }


        /// <summary>
        /// Rejects counts outside -9999 to 99999 and unparsable dates. It then either adds the days
        /// directly for DaysType.Calendar, or walks one day at a time and counts only weekdays not
        /// excluded by the month rules below. Any other DaysType value takes the walking branch.
        /// </summary>
        public DayCounterErrors CountDays(string StartDate, int NumberOfDays, DaysType dt)
        {
            // sets ending date after removing no-accrual days
            if (NumberOfDays < -9999 || NumberOfDays > 99999)
            {
                return DayCounterErrors.InvalidNumberOfDays;
            }

            // test start date
            try
            {
                // Parsed here only to validate, with the invariant culture so the accepted formats
                // do not depend on regional settings. Any parse failure, including a null string,
                // returns InvalidDate.
                DateTime.Parse(StartDate, CultureInfo.InvariantCulture);
            }
            catch
            {
                return DayCounterErrors.InvalidDate;
            }

            DateTime dtStart = DateTime.Parse(StartDate, CultureInfo.InvariantCulture);
            DateTime endDate = DateTime.MinValue;

            bool found = false;

            // no holiday adjustments
            int num = NumberOfDays;
            if (dt == DaysType.Calendar)
            {
                endDate = dtStart.AddDays(num);
                // ToShortDateString uses the current culture, so the stored text format can differ
                // from the invariant format accepted on input.
                _enddate = endDate.ToShortDateString();
            }

            // holiday adjustments
            else
            {
                // total is the number of qualifying days to find, rec the number of days stepped
                // from the start, i the number of qualifying days found, and sign the direction. A
                // negative count walks backwards through the same rules.
                int total = Math.Abs(num);
                int i = 0;
                int rec = 0;
                int sign = (num < 0) ? -1 : 1;

                // With a count of zero the loop is skipped, rec stays 0 and the end date equals
                // the start date.
                if (total > 0)
                do
                {
                    // Example: a Friday start in March with a count of 1 steps to Saturday and
                    // Sunday, which are not counted, then to Monday. Monday falls to the default
                    // case and brings i to 1, so the end date is that Monday.
                    rec += 1;
                    DateTime dd = dtStart.AddDays(rec * sign);
                    int year = dd.Year;
                    int month = dd.Month;
                    int day = dd.Day;
                    int dw = (int)dd.DayOfWeek;
                    // dw uses DayOfWeek numbering, where 0 is Sunday and 6 is Saturday, so weekend
                    // days advance rec without increasing i.
                    if (dw != 6 && dw != 0)
                    {
                        // Each month case increments i unless the day matches one of that month's
                        // excluded dates; months without a case (March, June, August) always
                        // count.
                        switch (month)
                        {
                            case 1:
                                found = false;
                                DateTime mlk = new DateTime(year, month, 15);
                                // Moves forward from the 15th to the first Monday on or after it.
                                // found is never set true inside these loops, so each ends only
                                // through the break, after at most six steps.
                                do
                                {
                                    if (mlk.DayOfWeek == System.DayOfWeek.Monday) { break; }
                                    mlk = mlk.AddDays(1);
                                } while (!found);

                                // January excludes the 1st, the 2nd when it is a Monday, and the
                                // Monday found above.
                                if (!(day == 1 ||
                                    (day == 2 && dw == 1) ||
                                    (dd == mlk)))
                                {
                                    i += 1;
                                }
                                break;
                            case 2:
                                found = false;
                                DateTime pres = new DateTime(year, month, 21);
                                // Steps back from the 21st to the last Monday on or before it,
                                // which is the only February day excluded.
                                do
                                {
                                    if (pres.DayOfWeek == System.DayOfWeek.Monday) { break; }
                                    pres = pres.AddDays(-1);
                                } while (!found);

                                if (dd != pres)
                                {
                                    i += 1;
                                }
                                break;
                            case 4:
                                // April excludes the 16th, the 17th when it is a Monday and the
                                // 15th when it is a Friday.
                                if (!(day == 16 ||
                                    (day == 17 && dw == 1) ||
                                    (day == 15 && dw == 5)))
                                {
                                    i += 1;
                                }
                                break;
                            case 5:
                                found = false;
                                DateTime mem = new DateTime(year, month, 31);
                                // Steps back from the 31st to the last Monday of May, the only May
                                // day excluded.
                                do
                                {
                                    if (mem.DayOfWeek == System.DayOfWeek.Monday) { break; }
                                    mem = mem.AddDays(-1);
                                } while (!found);

                                if (dd != mem)
                                {
                                    i += 1;
                                }
                                break;
                            case 7:
                                // July excludes the 4th, the 5th on a Monday and the 3rd on a
                                // Friday.
                                if (!(day == 4 ||
                                    (day == 5 && dw == 1) ||
                                    (day == 3 && dw == 5)))
                                {
                                    i += 1;
                                }
                                break;
                            case 9:
                                // The first Monday of September is the only day excluded; found
                                // still holds false, so this loop also ends at the break.
                                DateTime lab = new DateTime(year, month, 1);
                                do
                                {
                                    if (lab.DayOfWeek == System.DayOfWeek.Monday) { break; }
                                    lab = lab.AddDays(1);
                                } while (!found);

                                if (dd != lab)
                                {
                                    i += 1;
                                }
                                break;
                            case 10:
                                // The first Monday on or after the 8th is the only October day
                                // excluded.
                                DateTime con = new DateTime(year, month, 8);
                                do
                                {
                                    if (con.DayOfWeek == System.DayOfWeek.Monday) { break; }
                                    con = con.AddDays(1);
                                } while (!found);

                                if (dd != con)
                                {
                                    i += 1;
                                }
                                break;
                            case 11:
                                found = false;
                                DateTime vet = new DateTime(year, month, 22);
                                // Unlike the other searches this one looks for a Thursday, the
                                // first on or after the 22nd. That day is excluded along with the
                                // 11th, the 12th on a Monday and the 10th on a Friday.
                                do
                                {
                                    if (vet.DayOfWeek == System.DayOfWeek.Thursday) { break; }
                                    vet = vet.AddDays(1);
                                } while (!found);

                                if (!(day == 11 ||
                                    (day == 12 && dw == 1) ||
                                    (day == 10 && dw == 5) ||
                                    (dd == vet)))
                                {
                                    i += 1;
                                }
                                break;
                            case 12:
                                // December excludes the 25th, the 26th on a Monday, the 24th on a
                                // Friday and the 31st on a Friday.
                                if (!(day == 25 ||
                                    (day == 26 && dw == 1) ||
                                    (day == 24 && dw == 5) ||
                                    (day == 31 && dw == 5)))
                                {
                                    i += 1;
                                }
                                break;
                            default:
                                i += 1; break;
                        }
                    }
                }
                while (i < total);

                // rec now points at the day that made i reach total, so that day is the end date;
                // excluded days before it have been stepped over.
                endDate = dtStart.AddDays(rec * sign);
                _enddate = endDate.ToShortDateString();
            }

            return DayCounterErrors.Success;

        }
    }

    /// <summary>
    /// Makes sure the shared application object holds a Startup data set read from
    /// IntNetStartup.dat, creating and seeding the file when it cannot be read. Callers run
    /// GetOrSetStartup and may then read CreateStartup to learn whether a new file was attempted.
    /// </summary>
    public sealed class IntNetStartupUtil : IDisposable
    {
        //Track whether Dispose has been called.
        private bool disposed = false;

        InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// Reset to false at the start of each GetOrSetStartup call and set true only when the read
        /// failed.
        /// </summary>
        private bool _createStartup;
        public IntNetStartupUtil()
        {
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public bool CreateStartup
        {
            get { return _createStartup; }
        }

        /// <summary>
        /// Returns 0 on success, otherwise the first nonzero status from creating or updating the
        /// file. Any nonzero result from ReadInStartup leads to the file being created afresh with
        /// the defaults: a missing file (-1), a load status or an exception (-999).
        /// </summary>
        public int GetOrSetStartup()
        {
            int startStat;
            _createStartup = false;
            startStat = ReadInStartup();
            if (startStat != 0)
            {
                _createStartup = true;

                using (DataVdb.createStartup cs = new DataVdb.createStartup(_ind.SysData + "\\IntNetStartup.dat", "StartupData"))
                {
                    int createStat = cs.CreateStartupFile();
                    if (createStat == 0)
                    {
                        // A fresh Startup replaces whatever ReadInStartup partly loaded. The
                        // defaults are merged into its StartupData table before that table is
                        // written to the new file.
                        _ind.Startup = null;
                        _ind.Startup = new Startup();
                        _ind.Startup.StartupData.Merge(DefaultStartup());
                        int updStat = 0;
                        using (DataVdb.UpdateIndexedTable uit = new DataVdb.UpdateIndexedTable(_ind.SysData + "\\IntNetStartup.dat", _ind.Startup, "StartupData"))
                        {
                            updStat = uit.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.BCPW);

                        }

                        if (updStat != 0) { return updStat; }
                    }
                    else { return createStat; }
                }
            }
            // Marks the loaded or default rows Unchanged, so later edits to the settings are the
            // only pending changes; the early returns above skip this step.
            _ind.Startup.AcceptChanges();
            return 0;


        }

        /// <summary>
        /// Builds the default settings. Each row holds an item type grouping the settings (1 to 6),
        /// a description, a sequence number within the group and the value as text, with numbers
        /// and flags stored as strings such as "1" or "600".
        /// </summary>
        private Startup.StartupDataDataTable DefaultStartup()
        {
            Startup.StartupDataDataTable sd = new Startup.StartupDataDataTable();
            int fIntallId;
            fIntallId = CreateUniqueIntallId();
            // The generated id is left-padded with zeros to ten characters, so 4821 becomes
            // "0000004821".
            sd.AddStartupDataRow(1, "IDCode", 1, fIntallId.ToString().PadLeft(10, '0'));
            sd.AddStartupDataRow(1, "ClientFile", 2, "");
            sd.AddStartupDataRow(1, "DataPath", 3, "");
            sd.AddStartupDataRow(1, "ScreenLeft", 4, "0");
            sd.AddStartupDataRow(1, "ScreenTop", 5, "0");
            sd.AddStartupDataRow(1, "ShowTutorial", 6, "1");
            sd.AddStartupDataRow(1, "ViewPrintPDF", 7, "1");
            sd.AddStartupDataRow(2, "IncludeComments", 1, "1");
            sd.AddStartupDataRow(2, "IncludeRunParams", 2, "1");
            sd.AddStartupDataRow(2, "PrintConsolidated", 3, "1");
            sd.AddStartupDataRow(2, "ScreenHeight", 4, "600");
            sd.AddStartupDataRow(2, "ScreenLeft", 5, "0");
            sd.AddStartupDataRow(2, "ScreenTop", 6, "0");
            sd.AddStartupDataRow(2, "ScreenWidth", 7, "800");
            sd.AddStartupDataRow(3, "ExpandDecode", 1, "1");
            sd.AddStartupDataRow(3, "ExpandModule", 2, "LAP28");
            sd.AddStartupDataRow(3, "ExpandTxn", 3, "1");
            sd.AddStartupDataRow(3, "ScreenHeight", 4, "547");
            sd.AddStartupDataRow(3, "ScreenLeft", 5, "0");
            sd.AddStartupDataRow(3, "ScreenTop", 6, "0");
            sd.AddStartupDataRow(3, "ScreenWidth", 7, "795");
            sd.AddStartupDataRow(4, "ScreenHeight", 1, "752");
            sd.AddStartupDataRow(4, "ScreenLeft", 2, "0");
            sd.AddStartupDataRow(4, "ScreenTop", 3, "0");
            sd.AddStartupDataRow(4, "ScreenWidth", 4, "1024");
            sd.AddStartupDataRow(5, "recentFile", 1, @"C:\ProgramData\MimeLix\InterestNet\DEMONSTRATION FILE.DMI");
            sd.AddStartupDataRow(6, "UpdateReminder", 2, "1");

            return sd;

        }

        /// <summary>
        /// Passes a one-row table with an Identifier column, along with the numeric arguments, to
        /// RNG and returns whatever getNo produces as the id.
        /// </summary>
        private int CreateUniqueIntallId()
        {
            DataTable pw = new DataTable("RndID");
            pw.Columns.Add("Identifier", typeof(int));
            pw.Rows.Add(new object[] { 21436 });
            pw.AcceptChanges();
            RNG rng = new RNG(100, 1, 99999999, pw, "Identifier");
            int ecode = rng.getNo();

            return ecode;
        }

        /// <summary>
        /// Returns -1 when the file does not exist and -999 when any step throws. It returns the
        /// update status when a missing IDCode row could not be saved, and otherwise the status
        /// from LoadVDBtoDS.
        /// </summary>
        private int ReadInStartup()
        {
            try
            {

                // A new Startup is assigned before the existence check, so even on the -1 path the
                // shared object holds an empty data set rather than a stale one.
                _ind.Startup = new Startup();
                if (!File.Exists(_ind.SysData + "\\IntNetStartup.dat"))
                {
                    return -1;
                }

                int loadStat = DataVdb.vdbDataLayer.LoadVDBtoDS((DataSet)_ind.Startup, _ind.SysData + "\\IntNetStartup.dat");

                // A file without an IDCode row in item type 1 gets one generated and written back
                // at once, so a loaded file gains an id.
                if (_ind.Startup.StartupData.Select("ItemType=1 and ItemDesc='IDCode'").Length == 0)
                {
                    int fIntallId;
                    fIntallId = CreateUniqueIntallId();
                    _ind.Startup.StartupData.AddStartupDataRow(1, "IDCode", 1, fIntallId.ToString().PadLeft(10, '0'));
                    int cStat = 0;
                    using (DataVdb.UpdateIndexedTable uit = new DataVdb.UpdateIndexedTable(_ind.SysData + "\\IntNetStartup.dat", _ind.Startup, "StartupData"))
                    {
                        cStat = uit.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.BCPW);
                    }
                    if (cStat != 0) { return cStat; }
                }

                return loadStat;
            }
            catch
            {
                return -999;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                disposed = true;

            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~IntNetStartupUtil()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Ensures DMICustomDictionary.lex exists in the SysData folder. Returns true if it already
    /// exists or was created, and false if writing it throws.
    /// </summary>
    public sealed class CheckCustomDictionary : IDisposable
    {
        //Track whether Dispose has been called.
        private bool disposed = false;
        InterestNetSingleton.IntNetAppObj _ind;

        public bool Check()
        {
            // The shared instance is fetched on every call rather than in a constructor.
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            if (File.Exists(_ind.SysData + "\\DMICustomDictionary.lex")) { return true; }
            try
            {
                string[] lines = { "" };
                // Writing a single empty string produces a file holding just one line break.
                File.WriteAllLines(_ind.SysData + "\\DMICustomDictionary.lex", lines);
                return true;
            }
            catch
            {

                return false;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                disposed = true;

            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~CheckCustomDictionary()
        {
            Dispose(false);
        }


    }

    /// <summary>
    /// Converts any sequence of objects into a DataTable whose columns mirror the public properties
    /// of the items, with an overload that also sets the table name.
    /// </summary>
    public sealed class LinqHelper : IDisposable
    {
        //Track whether Dispose has been called.
        private bool disposed = false;

        /// <summary>
        /// Delegates to the single-argument overload, then names the table; a null list still
        /// yields a named, empty table.
        /// </summary>
        public DataTable LINQToDataTable<T>(IEnumerable<T> varlist, string TableName)
        {
            DataTable table = this.LINQToDataTable<T>(varlist);
            table.TableName = TableName;
            return table;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                disposed = true;

            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~LinqHelper()
        {
            Dispose(false);
        }

        /// <summary>
        /// A null or empty sequence gives an empty table with no columns. The schema comes from the
        /// runtime type of the first item only, and each later item is read with those same
        /// properties.
        /// </summary>
        public DataTable LINQToDataTable<T>(IEnumerable<T> varlist)
        {
            DataTable result = new DataTable();
            PropertyInfo[] props = null;
            if (varlist == null) { return result; }

            foreach (T item in varlist)
            {
                // build the columns from the first item's properties
                if (props == null)
                {
                    props = item.GetType().GetProperties();
                    foreach (PropertyInfo prop in props)
                    {
                        Type colType = prop.PropertyType;
                        // DataColumn does not accept Nullable<T> as a column type, so a nullable
                        // property such as int? becomes an int column whose missing values are
                        // stored as DBNull.
                        if (colType.IsGenericType && colType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            colType = colType.GetGenericArguments()[0];
                        }
                        result.Columns.Add(new DataColumn(prop.Name, colType));
                    }
                }

                DataRow row = result.NewRow();
                foreach (PropertyInfo prop in props)
                {
                    // Null property values are written as DBNull.Value, the way a DataRow cell
                    // represents a missing value; the getter runs twice for non-null values.
                    row[prop.Name] = prop.GetValue(item, null) == null ? DBNull.Value : prop.GetValue(item, null);
                }
                result.Rows.Add(row);
            }

            return result;
        }
    }
}
