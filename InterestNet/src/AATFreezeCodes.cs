using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

using InterestNetSingleton;

using TypedDataSets;






namespace InterestNet
{
    /// <summary>
    /// Builds one report row per module in ModuleList. Each row holds the module's freeze codes,
    /// the date of its highest-RefNo TC 560 and that transaction's advance date. The result is
    /// shown in PnlOpt.
    /// </summary>
    public class AATFreezeCodes : IDisposable
    {
        bool disposed = false;


        IntNetCtrls _IC;
        IntNetAppObj _ind;

        private RunColumn _run;
        private Panel _pnlOpt;
        private List<int> _moduleList;
        private int _runTo;
        private AccAnalData.FreezeCodesDataTable _freezeCodes;


        public AATFreezeCodes(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = IntNetAppObj.Instance;

        }   //  End Constructor


        #region    IDISPOSE STUFF

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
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
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {

                }


                disposed = true;
            }
        }


        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~AATFreezeCodes()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #endregion
        #region    PUBLIC PROPERTIES


        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }

        public Panel PnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }

        public List<int> ModuleList
        {
            get { return _moduleList; }
            set { _moduleList = value; }
        }

        public int RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }



        #endregion



        /// <summary>
        /// Returns false when processing data is missing, or when no row was built; otherwise it
        /// returns true after the report has run. ModuleList must be set, and each number in it
        /// must match a module row, because that row is read without a null check.
        /// </summary>
        public bool RunTool()
        {
            #region    RUN CHECK CONTROLS

            if (_IC.DMIProc == null)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Processing data is not available in the current DMI file.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            #endregion



            _freezeCodes = new AccAnalData.FreezeCodesDataTable();
            foreach (int ModNo in _moduleList)
            {


                dsModule.ModuleRow modrow = _IC.DMIModule.Module.FindByModNo(ModNo);

                dsModule.TranscriptDataTable txns = new dsModule.TranscriptDataTable();
                // Holds only this module's transcript rows, sorted by RefNo.
                txns.Merge(new System.Data.DataView(_IC.DMIModule.Transcript, "ModNo=" + ModNo.ToString(), "RefNo", DataViewRowState.CurrentRows).ToTable());


                // Get Tran Cd = 560 with the Highest RefNo.
                DateTime lastTC560 = DateTime.MinValue;
                // DateTime.MinValue means "not found" and is printed as "-" further down.
                DateTime lastTC560Ad = DateTime.MinValue;
                // txns holds one module only, so there is at most one group. MaxRef is the highest
                // RefNo among that module's 560 rows.
                var grps = from txnrow in txns
                           where txnrow.TranCD == 560
                           group txnrow by txnrow.ModNo into grp
                           select new
                           {
                               grp,
                               MaxRef = grp.Max(g => g.RefNo)
                           };

                var mtxns = from a in grps
                            select new
                            {
                                ModNo = a.grp.Key,
                                MaxRef = a.MaxRef
                            };


                // When the module has no 560 transaction, both dates stay at MinValue.
                if (mtxns.Count() > 0)
                {
                    // If several rows share the highest RefNo, only the first row returned is
                    // used.
                    dsModule.TranscriptRow txnrow = (dsModule.TranscriptRow)txns.Select("RefNo=" + mtxns.ElementAt(0).MaxRef.ToString())[0];
                    lastTC560 = DataUtil.IntDateToDateTime(txnrow.TxnDT);

                    // Either value code can hold the advance date. If both are present, the first
                    // row returned wins.
                    DataRow[] AdvEstRow = _IC.DMIProc.TranVal.Select("ModNo=" + ModNo.ToString() + " and TxnNo=" + txnrow.TxnNo.ToString() + " and ValCD in (5039,6148)");
                    if (AdvEstRow.Count() > 0)
                    {
                        string edt = AdvEstRow[0]["sValue"].ToString();
                        // Only an 8-digit value is read, as yyyyMMdd; for example "20190315" gives
                        // 15 March 2019. Any other value leaves the advance date unset.
                        DateTime advDt;
                        if (IsNumeric(edt) && edt.Trim().Length == 8 && DateTime.TryParseExact(edt.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out advDt))
                        {
                            lastTC560Ad = advDt;
                        }

                    }
                }

                // Freeze codes
                StringBuilder sr = new StringBuilder();
                StringBuilder sr2 = new StringBuilder();
                // Values under 4022 or 6012 go to the first part, and values under 4023 or 6013 go
                // to the second. Each part is concatenated in ModVal row order with no separator.
                foreach (dsProc.ModValRow valrow in _IC.DMIProc.ModVal)
                {
                    if (valrow.ModNo == ModNo && InList(valrow.ValCD, new int[] { 4022, 4023, 6012, 6013 }))
                    {
                        if (InList(valrow.ValCD, new int[] { 4022, 6012 }))
                        {
                            sr.Append(valrow.sValue);
                        }
                        else
                        {
                            sr2.Append(valrow.sValue);
                        }
                    }
                }
                
                string finalcodes;
                // For example, "AB" and "CD" give "AB-CD", and "AB" with an empty second part
                // gives "AB". The dash appears only when the second part has text, so "-CD"
                // results when only the second part exists.
                if (sr2.Length > 0)
                {
                    finalcodes = sr.ToString() + "-" + sr2.ToString();
                }
                else
                {
                    finalcodes = sr.ToString();
                }

                // Check Dates
                string chkDt = (lastTC560 == DateTime.MinValue) ? "-" : lastTC560.ToShortDateString();
                string chkAdv = (lastTC560Ad == DateTime.MinValue) ? "-" : lastTC560Ad.ToShortDateString();

                // Finally Do IT :-)
                AccAnalData.FreezeCodesRow row = _freezeCodes.NewFreezeCodesRow();
                row.ModNo = ModNo;
                row.IDNo = modrow.IDNo;
                row.taxtype = modrow.TaxType;
                // The module's tax type must exist in the static TaxType table, or the lookup
                // returns null and reading sDesc fails.
                row.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(modrow.TaxType).sDesc;
                // For example, year 2019 and month 3 give "2019/03". The zero padding keeps months
                // in order when yrmon is sorted as text.
                row.yrmon = modrow.TaxYear.ToString() + "/" + modrow.TaxMonth.ToString().PadLeft(2,'0');
                row.moddesc = modrow.ModDesc;
                row.FreezeCodes = finalcodes;
                row.tc560date = chkDt;
                row.tc560adate = chkAdv;
                _freezeCodes.AddFreezeCodesRow(row);

            }   //  Each Module
            _freezeCodes.AcceptChanges();


            AccAnalData.FreezeCodesDataTable freezeres = new AccAnalData.FreezeCodesDataTable();
            // Sorted copy used for the report: by IDNo, then tax type, then period, then module
            // description.
            freezeres.Merge(new System.Data.DataView(_freezeCodes, "", "IDNo,taxtype,yrmon,moddesc", DataViewRowState.CurrentRows).ToTable());

            // A row is added for every module, so this is empty only when ModuleList is empty.
            if (freezeres.Count == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There are no transactions that fit the report criteria.  No report will be displayed.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }



            // Every detail row carries RptLink 1, and the table is named "1" before it is handed
            // to the report.
            freezeres.Columns.Add("RptLink", typeof(System.Int32));

            foreach (AccAnalData.FreezeCodesRow row in freezeres)
            {
                row["RptLink"] = 1;
            }

            freezeres.TableName = "1";
            freezeres.AcceptChanges();


            SetReportRun run = new SetReportRun(_IC.MainFrm);
            run.ReleaseString = _ind.ExecutingAssemblyVersion;
            run.GetHdrTable();
            run.dtDet = freezeres;
            run.ReportTitle = "Freeze Codes, Last TC 560 Report";
            run.ReportFileName = _ind.Root + "\\freeze_codes.rpt";
            run.ReportOutPanel = _pnlOpt;
            run.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;
            run.HDR2 = "Freeze Codes, Last TC 560 Report";
            // RunTo is an integer date, converted by the same helper used for transaction dates.
            run.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();
            run.SetCopyRight = ReportingUtils.ReportCopyright.Corp_2003;

            // SAVE
            try
            {
                run.dtHdr.WriteXmlSchema(@"C:\temp\FreezeCodesHdr.xml");
                run.dtDet.WriteXmlSchema(@"C:\temp\FreezeCodesDet.xml");
            }
            catch (System.IO.IOException) { }
            catch (UnauthorizedAccessException) { }

            run.RunReport();
            run.Dispose();

            return true;

        }   //  End Run


        /// <summary>
        /// Membership test used to match value codes.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return ((IList<int>)list).Contains(item);
        }


        /// <summary>
        /// Is the string a numeric value?
        /// </summary>
        private bool IsNumeric(string str)
        {
            // Returns false for an empty string. One leading minus is allowed, so "-12" passes,
            // while spaces or other characters fail.
            Regex _isNumber = new Regex("[^0-9]");
            return (str.Length == 0) ? false : !_isNumber.IsMatch((str.Substring(0, 1) == "-") ? str.Substring(1) : str);
        }


    }   //  End Class (AATFreezeCodes)
}   //  End Namespace (InterestNet)
