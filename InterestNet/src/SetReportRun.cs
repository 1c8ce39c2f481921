using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using TypedDataSets;
using DMICustomMessageBox;

namespace InterestNet
{
    public sealed class SetReportRun: IDisposable
    {
        private bool disposed = false;
        private DataTable _dtDet;
        private DataTable _dtFTDROFT1;
        private DataTable _dtFTDROFT2;
        private DataTable _dtFTDVoucher;
        private bool _printFTDSchedule = false;
        private bool _printFTDVoucher = false;
        /// <summary>
        /// Null until GetHdrTable runs; header and footer setters given a non-null value write into
        /// its first row, so they throw if called before it.
        /// </summary>
        private AnalyzeReportsData.HdrDataTable _dtHdr = null;
        private string _reportFileName = null;
        private string _reportFTDSchedule = null;
        private string _reportFTDVoucher = null;
        private string _hdr1 = null;
        private string _hdr2 = null;
        private string _hdr3 = null;
        private string _sec1_hdr = null;
        private string _sec2_hdr = null;
        private string _foot1 = null;
        private string _foot3 = null;
        private Panel _rptOutPnl = null;
        private string _reportDate = "[none]";
        private string _runtoDate = "[none]";
        private string _reportTitle = "[none]";
        /// <summary>
        /// Output mode code handed to ReportOutput: O for rdoView, P for rdoPrint, D for rdoPDF, as
        /// chosen through ReportOutPanel.
        /// </summary>
        private string _rptOut = "O";
        /// <summary>
        /// Passed to CreateHdr2 by GetHdrTable, so ReleaseString must be set before that call to
        /// reach the header table.
        /// </summary>
        private string _rel = "Rel 7.0";
        /// <summary>
        /// Stored without touching Foot3; only assigning SetCopyRight also rewrites Foot3.
        /// </summary>
        private ReportingUtils.ReportCopyright _copyright = (ReportingUtils.ReportCopyright)1999;
        /// <summary>
        /// Filled together with _pt by SetLastSizeAndLocation in the constructor and handed to the
        /// helper on every RunReport call.
        /// </summary>
        private Size _sz;
        private Point _pt;
        private string _overridePath = "";
        /// <summary>
        /// Kept in step with the helper through the CheckPathOnce setter.
        /// </summary>
        private bool _checkPathOnce = false;
        private string _pdfFileName = null;
        private bool _noHdrTblRequired = false;
        private Mainform2 _p;
        private bool _batchRun = false;
        private bool _batchCancel = false;
        /// <summary>
        /// Passed to the helper before output and read back afterwards, so a value the helper
        /// changes during one run carries into this object's next run.
        /// </summary>
        private bool _viewDialogOnce = false;
        private ReportingUtils.Rpt_Utils _rpt = null;
        private DataTable _tblOne = null;
        private DataTable _tblTwo = null;

        /// <summary>
        /// P must be a Mainform2 or the cast throws; the saved size and position are loaded only
        /// here, so values the event handler later writes are picked up only by new instances.
        /// </summary>
        public SetReportRun(Form P)
        {
            _p = (Mainform2)P;
            _rpt = new ReportingUtils.Rpt_Utils(P);
            _rpt.SaveLocalandSize += new ReportingUtils.Rpt_Utils.SaveReportLocalSizeDlgt(_rpt_SaveLocalandSize);

            SetLastSizeAndLocation();
            _overridePath = "";
            _checkPathOnce = false;
        }
        /// <summary>
        /// Each Select must find its row, because indexing [0] on an empty result throws; the
        /// values are written to the in-memory startup data, and nothing in this method saves them
        /// anywhere else.
        /// </summary>
        void _rpt_SaveLocalandSize(Size sz, Point pt)
        {
            InterestNetSingleton.IntNetAppObj _ind = InterestNetSingleton.IntNetAppObj.Instance;
            _ind.Startup.StartupData.Select("ItemType = 2 and ItemDesc='ScreenHeight'")[0]["ItemData"] = sz.Height;
            _ind.Startup.StartupData.Select("ItemType = 2 and ItemDesc='ScreenWidth'")[0]["ItemData"] = sz.Width;
            _ind.Startup.StartupData.Select("ItemType = 2 and ItemDesc='ScreenLeft'")[0]["ItemData"] = pt.X;
            _ind.Startup.StartupData.Select("ItemType = 2 and ItemDesc='ScreenTop'")[0]["ItemData"] = pt.Y;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops the helper reference when called from Dispose; the finalizer path only sets
        /// the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (_rpt != null)
                    {
                        _rpt = null;
                    }
                }
                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }

        ~SetReportRun()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        public String ReleaseString
        {
            get { return _rel; }
            set { _rel = value; }
        }

        public DataTable dtDet
        {
            get { return _dtDet; }
            set { _dtDet = value; }
        }

        public DataTable dtFTDROFT1
        {
            get { return _dtFTDROFT1; }
            set { _dtFTDROFT1 = value; }
        }

        public DataTable dtFTDROFT2
        {
            get { return _dtFTDROFT2; }
            set { _dtFTDROFT2 = value; }
        }

        public DataTable dtFTDVoucher
        {
            get { return _dtFTDVoucher; }
            set { _dtFTDVoucher = value; }
        }

        public bool PrintFTDSchedule
        {
            get { return _printFTDSchedule; }
            set { _printFTDSchedule = value; }
        }

        public bool PrintFTDVoucher
        {
            get { return _printFTDVoucher; }
            set { _printFTDVoucher = value; }
        }

        public AnalyzeReportsData.HdrDataTable dtHdr
        {
            get { return _dtHdr; }
        }

        public bool NoHdrTblRequired
        {
            get { return _noHdrTblRequired; }
            set { _noHdrTblRequired = value; }
        }

        /// <summary>
        /// Foot3 is taken from the helper's SetCopyright for the new value, so this setter also
        /// needs the header table to exist.
        /// </summary>
        public ReportingUtils.ReportCopyright SetCopyRight
        {
            get { return _copyright; }
            set 
            { 
                _copyright = value;
                this.Foot3 = _rpt.SetCopyright(_copyright);
            }
        }

        /// <summary>
        /// Builds a new typed header table from the helper's table; calling it again discards any
        /// titles, headers and footers written into the previous one.
        /// </summary>
        public void GetHdrTable()
        {
            DataTable dt = _rpt.CreateHdr2(_rel);
            _dtHdr = new AnalyzeReportsData.HdrDataTable();
            _dtHdr.Merge(dt);
        }

        /// <summary>
        /// A null title is stored but leaves the header row unchanged, so it cannot clear a title
        /// already written there; every header and footer setter below behaves the same way.
        /// </summary>
        public String ReportTitle
        {
            get { return _reportTitle; }
            set 
            { 
                _reportTitle = value;                            
                if (_reportTitle != null)
                {
                    _dtHdr.Rows[0]["rpttitle"] = _reportTitle;
                }                            
            }
        }

        public String ReportFileName
        {
            get { return _reportFileName; }
            set { _reportFileName = value; }
        }

        public String ReportFTDSchedule
        {
            get { return _reportFTDSchedule; }
            set { _reportFTDSchedule = value; }
        }

        public String ReportFTDVoucher
        {
            get { return _reportFTDVoucher; }
            set { _reportFTDVoucher = value; }
        }

        public String HDR1
        {
            get { return _hdr1; }
            set
            {
                _hdr1 = value;
                if (_hdr1 != null)
                {
                    _dtHdr.Rows[0]["Hdr1"] = _hdr1;                    
                }
            }
        }

        public String HDR2
        {
            get { return _hdr2; }
            set 
            { 
                _hdr2 = value;
                if (_hdr2 != null)
                {
                    _dtHdr.Rows[0]["Hdr2"] = _hdr2;                    
                }
            }
        }

        public String HDR3
        {
            get { return _hdr3; }
            set 
            {
                _hdr3 = value;
                if (_hdr3 != null)
                {
                    _dtHdr.Rows[0]["Hdr3"] = _hdr3;                    
                }
            }
        }

        public String SEC1_HDR
        {
            get { return _sec1_hdr; }
            set 
            {
                _sec1_hdr = value;
                if (_sec1_hdr != null)
                {
                    _dtHdr.Rows[0]["sec1_hdr"] = _sec1_hdr;                    
                }
            }
        }

        public String SEC2_HDR
        {
            get { return _sec2_hdr; }
            set 
            {
                _sec2_hdr = value;
                if (_sec2_hdr != null)
                {
                    _dtHdr.Rows[0]["sec2_hdr"] = _sec2_hdr;                    
                }
            }
        }

        public String Foot1
        {
            get { return _foot1; }
            set 
            {
                _foot1 = value;
                if (_foot1 != null)
                {
                    _dtHdr.Rows[0]["Foot1"] = _foot1;                    
                }
            }
        }
        public String Foot3
        {
            get { return _foot3; }
            set 
            {
                _foot3 = value;
                if (_foot3 != null)
                {
                    _dtHdr.Rows[0]["Foot3"] = _foot3;
                }
            }
        }

        public String ReportDate
        {
            get { return _reportDate; }
            set { _reportDate = value; }
        }

        public String RunToDate
        {
            get { return _runtoDate; }
            set { _runtoDate = value; }
        }

        /// <summary>
        /// Each control in the panel is cast to RadioButton, so the panel must hold only radio
        /// buttons. The first checked button named rdoPDF, rdoPrint or rdoView sets the mode; if
        /// none of them is checked the previous mode stays, which is O for a new object.
        /// </summary>
        public Panel ReportOutPanel
        {
            get { return _rptOutPnl; }
            set
            {
                _rptOutPnl = value;
                if (_rptOutPnl != null)
                {
                    foreach (Control ctrl in _rptOutPnl.Controls)
                    {
                        RadioButton rdo = (RadioButton)ctrl;
                        if (rdo.Checked && rdo.Name == "rdoPDF")
                        {
                            _rptOut = "D";
                            break;
                        }
                        else
                        {
                            if (rdo.Checked && rdo.Name == "rdoPrint")
                            {
                                _rptOut = "P";
                                break;
                            }
                            else if (rdo.Checked && rdo.Name == "rdoView")
                            {
                                _rptOut = "O";
                                break;
                            }
                        }                        
                    }
                }
            }
        }

        public bool CheckPathOnce
        {
            get { return _checkPathOnce; }
            set 
            { 
                _checkPathOnce = value;
                // The helper keeps its own copy, so this setter and the next two push each new
                // value straight to it.
                _rpt.CheckPathOnce = _checkPathOnce;
            }
        }

        public string OverridePath
        {
            get { return _overridePath; }
            set 
            { 
                _overridePath = value;
                _rpt.OverridePath = _overridePath;
            }
        }

        public string PDFFileName
        {
            get { return _pdfFileName; }
            set
            {
                _pdfFileName = value;
                _rpt.PDFFileName = _pdfFileName;
            }
        }

        /// <summary>
        /// Only copied to the helper inside the one-table RunReport.
        /// </summary>
        public bool BatchRun
        {
            get { return _batchRun; }
            set
            {
                _batchRun = value;
            }
        }

        /// <summary>
        /// Set to true by RunReport when the helper reports a cancel; RunReport never sets it back
        /// to false, so the caller must clear it before another batch.
        /// </summary>
        public bool BatchCancel
        {
            get { return _batchCancel; }
            set
            {
                _batchCancel = value;
            }
        }

        public bool ViewDialogOnce
        {
            get { return _viewDialogOnce; }
            set
            {
                _viewDialogOnce = value;
            }
        }

        /// <summary>
        /// Does nothing, with no message, unless dtDet has rows and either a header table with rows
        /// exists or NoHdrTblRequired is set; only a missing report file produces a message.
        /// Example: NoHdrTblRequired true with GetHdrTable never called still runs and passes null
        /// as the header table.
        /// </summary>
        public void RunReport()
        {            
            if (_dtDet != null && _dtDet.Rows.Count > 0)
            {
                if ((_dtHdr != null && _dtHdr.Rows.Count > 0) || _noHdrTblRequired == true)
                {
                    if (File.Exists(_reportFileName) == true)
                    {
                        _rpt.SizeOfReport = _sz;
                        _rpt.LocationOfReport = _pt;
                        _rpt.BatchRun = _batchRun;
                        _rpt.ViewDialogOnce = _viewDialogOnce;
                        
                        if (_noHdrTblRequired == true)
                        {
                            _rpt.ReportOutput(_dtDet, null, _reportFileName, _rptOut, _reportTitle);
                        }
                        else
                        {
                            _rpt.ReportOutput(_dtDet, _dtHdr,_reportFileName, _rptOut, _reportTitle);
                        }
                        // Read back before the cancel check so the helper's latest value is kept
                        // even for a cancelled run; a cancelled run adds no ReportID.
                        _viewDialogOnce = _rpt.ViewDialogOnce;                       
                        if (_rpt.BatchCancel == true)
                        {
                            _batchCancel = true;
                            return;
                        }
                        // The ID is read from the helper after output, so it belongs to the report
                        // just produced.
                        _p.Reports.Add(_rpt.ReportID);
                    }
                    else
                    {
                        DMIMessageBox.Show(_p, "Report File (" + _reportFileName + ") does not exist.  Please contact Support for assistance.", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }                                           
                }
            }
        }

        /// <summary>
        /// Needs rows in both tables, and the second table takes the header table's place in
        /// ReportOutput. Unlike the one-table overload it neither passes BatchRun or ViewDialogOnce
        /// to the helper nor checks for a cancel.
        /// </summary>
        public void RunReport(DataTable dtOne, DataTable dtTwo)
        {
            if(dtOne != null && dtOne.Rows.Count > 0 && dtTwo != null && dtTwo.Rows.Count > 0)
            {
                if(File.Exists(_reportFileName) == true)
                {
                    _rpt.SizeOfReport = _sz;
                    _rpt.LocationOfReport = _pt;
                    _tblOne = dtOne;
                    _tblTwo = dtTwo;
                    _rpt.ReportOutput(dtOne, dtTwo, _reportFileName, _rptOut, _reportTitle);
                    _p.Reports.Add(_rpt.ReportID);
                }
                else
                {
                    DMIMessageBox.Show(_p, "Report File (" + _reportFileName + ") does not exist.  Please contact Support for assistance.", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }                                
            }
        }

        /// <summary>
        /// Reads every startup row of item type 2 and keeps the last value found for each of the
        /// four names; a name with no row leaves its value at 0, giving a zero size or position.
        /// ItemData must convert to an integer or Convert.ToInt32 throws.
        /// </summary>
        private void SetLastSizeAndLocation()
        {
            int x = 0;
            int y = 0;
            int w = 0;
            int h = 0;
            InterestNetSingleton.IntNetAppObj _ind = InterestNetSingleton.IntNetAppObj.Instance;
            foreach (TypedDataSets.Startup.StartupDataRow dr in _ind.Startup.StartupData.Select("ItemType= 2"))
            {
                if (dr.ItemDesc == "ScreenHeight")
                {
                    h = Convert.ToInt32(dr.ItemData);
                }
                if (dr.ItemDesc == "ScreenWidth")
                {
                    w = Convert.ToInt32(dr.ItemData);
                }
                if (dr.ItemDesc == "ScreenLeft")
                {
                    x = Convert.ToInt32(dr.ItemData);
                }
                if (dr.ItemDesc == "ScreenTop")
                {
                    y = Convert.ToInt32(dr.ItemData);
                }
            }
            _pt = new Point(x,y);
            _sz = new Size(w,h);
        }

    }
}
