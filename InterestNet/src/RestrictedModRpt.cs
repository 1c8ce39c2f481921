/*
 * Turns a table of paired module records into a report table. The caller passes the pairs,
 * controls, file name and jurisdiction to the constructor. The caller must also set RptFlds before
 * calling GetReport, which fills that header row's fields in place. GetReport walks every pair and
 * looks up the taxpayer name for each side. It masks identifiers and names through DataUtil and
 * appends one report row per pair, tagged with the file name and jurisdiction.
 */
using System;
using System.Collections.Generic;

using IxdaRix;

namespace InterestNet
{ 
    public class RestrictedModRpt : IDisposable
    {
        bool disposed = false;
        private TypedDataSets.RestrictedModuleData.fp2x0001DataTable _rpt;
        private TypedDataSets.AnalyzeReportsData.HdrRow _rf;
        private TypedDataSets.RestrictedModuleData.ModPairs_DataTable _dtModPairs;

        InterestNetSingleton.IntNetAppObj _ind;
        IntNetCtrls _IC;
        List<string> _opts;

        int _selectedModule;
        string _fileName;
        string _jurisdiction;

        public RestrictedModRpt(
            TypedDataSets.RestrictedModuleData.ModPairs_DataTable dtModPairs, 
            IntNetCtrls IC, List<string> opts, string fileName, string jurisdiction)
        {
            _rpt = new TypedDataSets.RestrictedModuleData.fp2x0001DataTable();
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            _IC = IC;
            _opts = opts;
            _fileName = fileName;
            _jurisdiction = jurisdiction;
            _dtModPairs = dtModPairs;
        }
        // Implement IDisposable.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag, so repeated Dispose calls and the finalizer do nothing further; no
        /// resources are released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {

                disposed = true;
            }
        }
        // Use C# destructor syntax for finalization code.
        ~RestrictedModRpt()
        {
            Dispose(false);
        }

        public TypedDataSets.AnalyzeReportsData.HdrRow RptFlds
        {
            get { return _rf; }
            set { _rf = value; }
        }

        public int SelectedModule {
            get { return _selectedModule; }
            set { _selectedModule = value; }
        }

        public TypedDataSets.RestrictedModuleData.fp2x0001DataTable GetReport()
        {

            // Throws NullReferenceException if RptFlds was never set, because the header row is
            // written in place.
            _rf.TimeStamp = DateTime.Now.ToString();
            _rf.Hdr1 = "Module Restrictions Report";
            _rf.Hdr2 = "";
            _rf.Hdr3 = "";
            _rf.RptTitle = "The First Rel 7.0 Report";

            // Builds a new table on each call, so calling GetReport twice does not duplicate rows.
            TypedDataSets.RestrictedModuleData.fp2x0001DataTable rpt = new TypedDataSets.RestrictedModuleData.fp2x0001DataTable();

            foreach (TypedDataSets.RestrictedModuleData.ModPairs_Row row in _dtModPairs)
            {

                // An identifier not found in the TIN table yields an empty name instead of
                // failing, and that empty string is still passed through MaskTPName.
                string TP1 = _IC.DMIModule.TIN.FindByIDNo(row.TIN_1) != null ? _IC.DMIModule.TIN.FindByIDNo(row.TIN_1).TPName : "";
                string TP2 = _IC.DMIModule.TIN.FindByIDNo(row.TIN_2) != null ? _IC.DMIModule.TIN.FindByIDNo(row.TIN_2).TPName : "";

                rpt.Addfp2x0001Row(
                    row.ModGroup, 0, row.ModNo_1, DataUtil.MaskTin(row.TIN_1), DataUtil.MaskTPName(TP1), 0, row.TaxType_1, 0, row.TaxPeriod_1, 0, row.Status_1, row.arrows,
                    row.ModNo_2, DataUtil.MaskTin(row.TIN_2), DataUtil.MaskTPName(TP2), 0, row.TaxType_2, 0, row.TaxPeriod_2, 0, row.Status_2,
                    _fileName, _jurisdiction, 1
                );
            }

            return rpt;
        }

        /// <summary>
        /// Expects a yyyyMMdd number: the first four digits are the year, the next two the month
        /// and the last two the day. Fewer than eight digits makes Substring throw, and an
        /// impossible month or day makes the DateTime constructor throw; both return the tick-zero
        /// DateTime.MinValue.
        /// </summary>
        private DateTime IntToDate(int integerDate)
        {
            try
            {
                string strYear = "", strMonth = "", strDay = "";

                strYear = integerDate.ToString().Substring(0, 4);
                strMonth = integerDate.ToString().Substring(4, 2);
                strDay = integerDate.ToString().Substring(6, 2);

                return new DateTime(Convert.ToInt32(strYear), Convert.ToInt32(strMonth), Convert.ToInt32(strDay));

            }
            catch
            {
                return new DateTime(0);
            }
        }
    }
}
