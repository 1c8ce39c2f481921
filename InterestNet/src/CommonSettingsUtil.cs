using System;
using System.IO;
using DataVdb;

namespace InterestNet
{
    /// <summary>
    /// Loads the shared RunMethToggle settings from CentralRW.dat into the singleton's
    /// CommonSettings. When the file cannot be read, it writes a defaults file instead. There is
    /// nothing to release on Dispose.
    /// </summary>
    public sealed class CommonSettingsUtil : IDisposable
    {
        // To detect redundant calls
        private bool disposed = false;

        private InterestNetSingleton.IntNetAppObj _ind = null;

        public CommonSettingsUtil()
        {
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        /// <summary>
        /// Returns 0 when settings are loaded or defaults are written. Otherwise it returns the
        /// nonzero code from the create or update step. Any read failure, whether a missing file
        /// (-1), an exception (-999) or a loader code, leads to a new file with defaults.
        /// </summary>
        public int GetOrSetCommonSettings()
        {
            int result = ReadInCommonSettings();

            if (result != 0)
            {
                using (createCommonData CCD = new createCommonData(_ind.CommonData + "\\CentralRW.dat",
                    "RunMethToggle"))
                {
                    int cres = CCD.CreateCommonSettingsFile();

                    if (cres == 0)
                    {
                        // A fresh dataset drops any rows a failed read may have partly loaded.
                        _ind.CommonSettings = null;
                        _ind.CommonSettings = new TypedDataSets.CommonSettings();

                        _ind.CommonSettings.RunMethToggle.Merge(DefaultStartup());

                        int r = 0;

                        using (UpdateIndexedTable UIT = new UpdateIndexedTable(_ind.CommonData + "\\CentralRW.dat",
                            _ind.CommonSettings, "RunMethToggle"))
                        {
                            // The defaults are written to the new file. A nonzero result is passed
                            // back as is, and AcceptChanges is skipped.
                            r = UIT.Update(
                                vdbDataLayer.IRPW,
                                vdbDataLayer.BCPW);
                        }

                        if (r != 0)
                            return r;
                    }
                    else
                    {
                        return cres;
                    }
                }
            }

            // Marks the loaded or default rows as unchanged, so later change tracking sees only
            // edits made after this point.
            _ind.CommonSettings.AcceptChanges();

            return 0;
        }

        /// <summary>
        /// The first value of each row is the method number in its trailing note, and the second is
        /// its toggle. Methods 1 and 11 to 15 get 1, and the 7 day tests 7 to 10 get 0.
        /// </summary>
        private TypedDataSets.CommonSettings.RunMethToggleDataTable DefaultStartup()
        {
            TypedDataSets.CommonSettings.RunMethToggleDataTable dt_rmt =
                new TypedDataSets.CommonSettings.RunMethToggleDataTable();
            dt_rmt.AddRunMethToggleRow(1, 1);   //"calendar interest with no 7 day test";
            dt_rmt.AddRunMethToggleRow(7, 0);   // "7 day test of each single tran without netting";
            dt_rmt.AddRunMethToggleRow(8, 0);   //"7 day test of each single tran with netting";
            dt_rmt.AddRunMethToggleRow(9, 0);   //"7 day test by batch without netting";
            dt_rmt.AddRunMethToggleRow(10, 0);  //"7 day test by batch with netting";
            dt_rmt.AddRunMethToggleRow(11, 1);  //"total interest based on principal with netting";
            dt_rmt.AddRunMethToggleRow(12, 1);  //"total interest based on principal without netting";
            dt_rmt.AddRunMethToggleRow(13, 1);  //"total interest based on CB making the dates with netting";
            dt_rmt.AddRunMethToggleRow(14, 1);  //"total interest based on CB making the dates without netting";
            dt_rmt.AddRunMethToggleRow(15, 1);  //"total interest based on FF making the dates without netting";

            return dt_rmt;
        }

        /// <summary>
        /// Replaces CommonSettings before checking the file, so a failed read leaves an empty
        /// dataset. Returns -1 for a missing file, -999 for any exception, and otherwise the
        /// loader's result.
        /// </summary>
        private Int32 ReadInCommonSettings()
        {
            try
            {
                _ind.CommonSettings = new TypedDataSets.CommonSettings();

                if (!File.Exists(_ind.CommonData + "\\CentralRW.dat"))
                    return -1;

                int result = vdbDataLayer.LoadVDBtoDS(_ind.CommonSettings, _ind.CommonData + "\\CentralRW.dat");

                return result;
            }
            catch (Exception)
            {
                return -999;
            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~CommonSettingsUtil()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose() 
        {
            Dispose(true);           
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if(!this.disposed)
            {
            }
            // Nothing is held that needs releasing. The flag is only recorded.
            disposed = true;         
        }
    }
}
