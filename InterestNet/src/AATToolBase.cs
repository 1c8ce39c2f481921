using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Settings every account analysis tool gets from the processing code (run button, report
    /// output panel, modules, compute-through date, review parameters) and the report call the
    /// listing tools share.
    /// </summary>
    public abstract class AATToolBase : IDisposable
    {
        private bool disposed = false;
        protected IntNetCtrls _IC;
        protected InterestNetSingleton.IntNetAppObj _ind;
        protected RunColumn _run;
        protected Panel _pnlOpt;
        protected List<int> _moduleList = new List<int>();
        protected int _runTo;
        protected AccAnalData.SystemDefaultsDataTable _systemDefaults;

        protected AATToolBase(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
                disposed = true;
        }

        ~AATToolBase()
        {
            Dispose(false);
        }

        public RunColumn Run { get { return _run; } set { _run = value; } }
        public Panel PnlOpt { get { return _pnlOpt; } set { _pnlOpt = value; } }
        public List<int> ModuleList { get { return _moduleList; } set { _moduleList = value ?? new List<int>(); } }
        public int RunTo { get { return _runTo; } set { _runTo = value; } }
        public AccAnalData.SystemDefaultsDataTable SystemDefaults { get { return _systemDefaults; } set { _systemDefaults = value; } }

        /// <summary>
        /// Module rows of the selected modules that still exist, in module order.
        /// </summary>
        protected IEnumerable<dsModule.ModuleRow> SelectedModules()
        {
            List<int> mods = new List<int>(_moduleList);
            mods.Sort();
            foreach (int m in mods)
            {
                dsModule.ModuleRow r = _IC.DMIModule.Module.FindByModNo(m);
                if (r != null) yield return r;
            }
        }

        /// <summary>
        /// Included transcript rows of a module in reference number order.
        /// </summary>
        protected DataRow[] Transcript(int modNo, string filter)
        {
            return _IC.DMIModule.Transcript.Select("ModNo=" + modNo + " and Excluded=0" + (string.IsNullOrEmpty(filter) ? "" : " and (" + filter + ")"),
                "RefNo, TxnNo", DataViewRowState.CurrentRows);
        }

        protected string TaxTypeDesc(int taxType)
        {
            StaticINData.TaxTypeRow t = _ind.StaticINData.TaxType.FindByTaxType(taxType);
            return t != null ? t.sDesc : taxType.ToString();
        }

        protected static string Period(dsModule.ModuleRow m)
        {
            return m.TaxYear.ToString().PadLeft(4, '0') + "/" + m.TaxMonth.ToString().PadLeft(2, '0');
        }

        protected static string TranDesc(int tranCD)
        {
            StaticINData.TranCodeRow t = tranCD == 0 ? null : DataUtil.TranCodeFiter(tranCD);
            return t != null ? t.sDesc : "";
        }

        /// <summary>
        /// Detail table of a listing report: the module columns every listing starts with, then
        /// the tool's own columns.
        /// </summary>
        protected static DataTable NewReportTable(params object[] namesAndTypes)
        {
            DataTable t = new DataTable("1");
            t.Columns.Add("ModNo", typeof(int));
            t.Columns.Add("IDNo", typeof(string));
            t.Columns.Add("ctaxtype", typeof(string));
            t.Columns.Add("yrmon", typeof(string));
            t.Columns.Add("moddesc", typeof(string));
            for (int i = 0; i + 1 < namesAndTypes.Length; i += 2)
                t.Columns.Add((string)namesAndTypes[i], (Type)namesAndTypes[i + 1]);
            return t;
        }

        protected DataRow NewReportRow(DataTable t, dsModule.ModuleRow m)
        {
            DataRow r = t.NewRow();
            r["ModNo"] = m.ModNo;
            r["IDNo"] = m.IDNo;
            r["ctaxtype"] = TaxTypeDesc(m.TaxType);
            r["yrmon"] = Period(m);
            r["moddesc"] = m.ModDesc;
            t.Rows.Add(r);
            return r;
        }

        /// <summary>
        /// Runs the report of a listing. An empty listing still gets one row, so the report shows
        /// its heading.
        /// </summary>
        protected void RunListing(DataTable det, string title, string program, ReportingUtils.ReportCopyright copyright)
        {
            if (det.Rows.Count == 0)
            {
                DataRow r = det.NewRow();
                r["ModNo"] = -99;
                det.Rows.Add(r);
            }
            det.Columns.Add("RptLink", typeof(int));
            foreach (DataRow r in det.Rows) r["RptLink"] = 1;
            det.AcceptChanges();
            RunReport(det, title, program, copyright);
        }

        /// <summary>Runs the report program (Root\program.rpt) on det, headed with the client's name, the title and the run-to date.</summary>
        protected void RunReport(DataTable det, string title, string program, ReportingUtils.ReportCopyright copyright)
        {
            SetReportRun runner = new SetReportRun(_IC.MainFrm);
            try
            {
                runner.ReleaseString = _ind.ExecutingAssemblyVersion;
                runner.GetHdrTable();
                runner.dtDet = det;
                runner.ReportTitle = title;
                runner.ReportFileName = _ind.Root + "\\" + program + ".rpt";
                runner.ReportOutPanel = _pnlOpt;
                runner.HDR1 = _IC.DMIGeneral.FileInfo.Count > 0 ? _IC.DMIGeneral.FileInfo[0].ClientName : "";
                runner.HDR2 = title;
                runner.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString() + ")";
                runner.SetCopyRight = copyright;
                runner.RunReport();
            }
            finally
            {
                runner.Dispose();
            }
        }
    }
}
