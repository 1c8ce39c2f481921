/*
 * Gathers what one report run needs (a typed header table, a detail table, a report file path, a
 * title and an output mode) and passes it to Rpt_Utils in RunReport. Window size and location are
 * read from the plug-in control when the object is built, and they are written back to it whenever
 * Rpt_Utils raises its save event. GetHdrTable must run before the HDR1 to HDR3, Foot3 or
 * SetCopyRight setters, since they write into the first header row. Calling GetHdrTable again
 * replaces that row and drops header values set earlier. A successful run adds the report ID to
 * the InterestRates object's Reports.
 */
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using InterestRatesPlugInLib;
using ReportingUtils;
using InterestRateControl.DataSets;

namespace InterestRateControl
{
    public sealed class SetReportRunInterestSystem
    {
        
        #region Private Vars...
        private AnalyzeReportsData.HdrDataTable _dtHdr = null;
        private DataTable _dtDet = null;
        private string _reportFileName = null;
        private string _reportDate = "[none]";
        private string _runtoDate = "[none]";
        private string _reportTitle = "[none]";
        /// <summary>
        /// Output code passed to ReportOutput, either "D", "P" or "O", set by ReportOutPanel; "O"
        /// stays unless a matching radio button is checked.
        /// </summary>
        private string _rptOut = "O";
        private string _hdr1 = null;
        private string _hdr2 = null;
        private string _hdr3 = null;
        private Panel _rptOutPnl = null;
        private string _rel = "Rel 7.0";
        private string _foot3 = null;
        private ReportCopyright  _copyright = ReportCopyright.TvC_1999_;
        private Size _sz = default(Size);
        private Point _pt = default(Point);
        private InterestRates _p = null;
        private InterestRatePlugIn _ctrl = null;
        private Rpt_Utils _rpt = null;
        #endregion

        #region Constructors...
        /// <summary>
        /// The save event is hooked before the stored bounds are read, and they are read only here;
        /// later saves update _ctrl but not this instance's _sz and _pt.
        /// </summary>
        public SetReportRunInterestSystem(InterestRates P, InterestRatePlugIn ctrl)
        {
            _p = P;
            _ctrl = ctrl;
            _rpt = new Rpt_Utils(_p.MainForm);
            _rpt.SaveLocalandSize += new Rpt_Utils.SaveReportLocalSizeDlgt(_rpt_SaveLocalandSize);
            SetLastSizeAndLocation();
        }
        #endregion

        #region Private Subs...
        /// <summary>
        /// Keeps the last report window bounds on the plug-in control, where SetLastSizeAndLocation
        /// reads them.
        /// </summary>
        private void _rpt_SaveLocalandSize(Size sz, Point pt)
        {
            _ctrl.ReportSize = new Size(sz.Width, sz.Height);
            _ctrl.RepPoint = new Point(pt.X, pt.Y);
        }
        #endregion
        
        #region Properties...
        public string Release
        {
            get { return _rel; }
            set { _rel = value; }
        }

        public DataTable dtDet
        {
            get { return _dtDet; }
            set { _dtDet = value; }
        }
        
        public AnalyzeReportsData.HdrDataTable dtHdr
        {
            get { return _dtHdr; }
        }
        
        public void GetHdrTable()
        {
            // The header is built from _rel, so Release must be set before this call to affect it;
            // merging into a new typed table discards any header values set before.
            DataTable dta = _rpt.CreateHdr2(_rel);
            _dtHdr = new AnalyzeReportsData.HdrDataTable();
            _dtHdr.Merge(dta);
        }
        
        public ReportCopyright SetCopyRight
        {
            get { return _copyright; }
            set
            {
                _copyright = value;
                Foot3 = _rpt.SetCopyright(_copyright);
            }
        }
        
        public string  ReportTitle
        {
            get { return _reportTitle; }
            set { _reportTitle = value; }
        }
        
        public string ReportFileName
        {
            get { return _reportFileName; }
            set { _reportFileName = value; }
        }
        
        public string HDR1
        {
            get { return _hdr1; }
            set
            {
                _hdr1 = value;
                // A null value is kept in the field but leaves the row's old Hdr1 text in place; a
                // non-null one needs _dtHdr to exist with at least one row, otherwise this line
                // throws.
                if (_hdr1 != null)
                {
                    _dtHdr.Rows[0]["Hdr1"] = _hdr1;
                }
            }
        }
        
        public string HDR2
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
        
        public string HDR3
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
        
        public string Foot3
        {
            get { return _foot3; }
            set { _foot3 = value;
                // Same rule as the HDR setters: null leaves the row's Foot3 value unchanged.
                if (_foot3 != null)
                {
                    _dtHdr.Rows[0]["Foot3"] = _foot3;
                }
            }
        }

        public string ReportDate
        {
            get { return _reportDate; }
            set { _reportDate = value; }
        }
        
        public string RunToDate
        {
            get { return _runtoDate; }
            set { _runtoDate = value;
            }
        }
        
        public Panel ReportOutPanel
        {
            get { return _rptOutPnl; }
            set
            {
                _rptOutPnl = value;

                // Every child must be a RadioButton, since the cast throws otherwise; the first
                // checked one named rdoPDF, rdoPrint or rdoView sets the code and ends the loop.
                // The panel is read only on assignment, so later clicks change nothing until it is
                // assigned again.
                if (_rptOutPnl != null)
                {
                    foreach (Control c in _rptOutPnl.Controls)
                    {
                        RadioButton r;
                        r = (RadioButton)c;
                        if (r.Checked && r.Name == "rdoPDF")
                        {
                            _rptOut = "D";
                            break;
                        }
                        if (r.Checked && r.Name == "rdoPrint")
                        {
                            _rptOut = "P";
                            break;
                        }
                        if (r.Checked && r.Name == "rdoView")
                        {
                            _rptOut = "O";
                            break;
                        }
                    }
                }
            }
        }
        #endregion
        
        #region Public Subs...
        public void RunReport()
        {
            // When either table is null or empty, nothing happens and no message is shown.
            if (_dtDet != null && _dtDet.Rows.Count > 0 && _dtHdr != null && _dtHdr.Rows.Count > 0)
            {
                if (File.Exists(_reportFileName))
                {
                    // The bounds read at construction are passed to Rpt_Utils before output is
                    // produced.
                    _rpt.SizeOfReport = _sz;
                    _rpt.LocationOfReport = _pt;
                    _rpt.ReportOutput(_dtDet, _dtHdr, _reportFileName, _rptOut, _reportTitle);
                    // ReportID is read after ReportOutput has run.
                    _p.Reports.Add(_rpt.ReportID);
                }
                else
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_p, "Report File (" + _reportFileName + ") does not exist.  Please contact support for assistance.", "File No Found",MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }
        
        private void SetLastSizeAndLocation()
        {
            int h = 0;
            int w = 0;
            int x = 0;
            int y = 0;

            h = _ctrl.ReportSize.Height;
            w = _ctrl.ReportSize.Width;
            
            x = _ctrl.RepPoint.X;
            y = _ctrl.RepPoint.Y;

            _pt = new Point(x, y);
            _sz = new Size(w, h);
            
        }
        #endregion
        
    }
}
