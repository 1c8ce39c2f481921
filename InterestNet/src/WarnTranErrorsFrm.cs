/*
 * Shows a module's transaction lines that failed validation and lets the user either return to
 * correct them or ignore them. The caller sets TxnError, ErrorReport and ModNo, then calls
 * LoadErrors, which binds the error rows to the grid and fills the header labels from the module
 * record. TxnError supplies the grid rows; ErrorReport supplies per-line error flags, looked up by
 * RefNo when a row is double-clicked and projected into the printed warning report. Ignore reports
 * the user's choice after the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using System.IO;
using InterestNetSingleton;
using TypedDataSets;
using System.Reflection;
using FarPoint.Win.Spread.CellType;
using ReportingUtils;

namespace InterestNet
{
    public partial class WarnTranErrorsFrm : Form
    {
        /// <summary>
        /// Grid column positions in the bound error table; LoadErrors sizes and formats the first
        /// six columns by these indices.
        /// </summary>
        private const int _cRefNo = 0;
        private const int _cTCDesc = 1;
        private const int _cTranType = 2;
        private const int _cTxnDT = 3;
        private const int _cSuspDT = 4;
        private const int _cAdjDT = 5;
        /// <summary>
        /// Application-wide singleton giving the feature list, static lookup tables, app root and
        /// version.
        /// </summary>
        private IntNetAppObj _ind;
        private IntNetCtrls _IC;
        /// <summary>
        /// Rows bound to the grid; a grid row index is used directly as an index into this table on
        /// double-click.
        /// </summary>
        private TransData.tranErrorsDataTable _txnerror;
        /// <summary>
        /// Per-line error flags keyed by RefNo.
        /// </summary>
        private TransData.TranErrorReportDataTable _errReport;
        /// <summary>
        /// Stays false when the user leaves with Return; set true by Ignore, by the automatic
        /// ignore on load, or when LoadErrors finds nothing to show.
        /// </summary>
        private Boolean _ignore;
        private int _modNo;

        public WarnTranErrorsFrm(IntNetCtrls IC)
        {
            InitializeComponent();
            this.SetFontSize();
            _IC = IC;
            _ind = IntNetAppObj.Instance;
            // Runs before LoadErrors binds data, so the DataAuto settings below are already off
            // when the DataSource is assigned.
            PreSetGrid(sprdTranErrors, sprdTranErrors_Sheet1);
        }

        public TransData.tranErrorsDataTable TxnError
        {
            get { return _txnerror; }
            set { _txnerror = value; }
        }

        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        public TransData.TranErrorReportDataTable ErrorReport
        {
            get { return _errReport; }
            set { _errReport = value; }
        }

        /// <summary>
        /// Read by the caller after closing to decide whether the erroneous entries are skipped.
        /// </summary>
        public Boolean Ignore
        {
            get { return _ignore; }
        }

        public void LoadErrors()
        {
            // With no error rows or no module selected there is nothing to review, so the form
            // closes as if Ignore had been chosen.
            if (_txnerror.Count == 0 || _modNo == 0)
            {
                _ignore = true;
                this.Close();
                return;
            }
            foreach (TransData.tranErrorsRow row in _txnerror)
            {
                // DateTime.MinValue stands for "no date"; nulling it makes the date cells blank
                // instead of showing 01/01/0001.
                if (!row.IsAdjDTNull() && row.AdjDT == DateTime.MinValue)
                {
                    row.SetAdjDTNull();
                }
                if (!row.IsTxnDTNull() && row.TxnDT == DateTime.MinValue)
                {
                    row.SetTxnDTNull();
                }
                if (!row.IsSuspDTNull() && row.SuspDT == DateTime.MinValue)
                {
                    row.SetSuspDTNull();
                }
            }
            // Commits the null edits so the table does not carry them as pending modifications.
            _txnerror.AcceptChanges();
            sprdTranErrors.DataSource = _txnerror;

            // Widths come from the sizer labels, whose sizes are rescaled with the form's font
            // autoscaling, so columns grow with larger fonts. Refund, Suspend and Adjust dates use
            // 90, 90 and 80 pixels at design size.
            sprdTranErrors_Sheet1.Columns[_cRefNo].Width = col60h20sizer.Width;
            sprdTranErrors_Sheet1.Columns[_cTCDesc].Width = col200sizer.Width;
            sprdTranErrors_Sheet1.Columns[_cTranType].Width = col120sizer.Width;
            sprdTranErrors_Sheet1.Columns[_cTxnDT].Width = col90sizer.Width;
            sprdTranErrors_Sheet1.Columns[_cSuspDT].Width = col90sizer.Width;
            sprdTranErrors_Sheet1.Columns[_cAdjDT].Width = col80sizer.Width;

            sprdTranErrors_Sheet1.Columns[_cRefNo].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdTranErrors_Sheet1.Columns[_cTCDesc].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdTranErrors_Sheet1.Columns[_cTranType].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdTranErrors_Sheet1.Columns[_cTxnDT].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdTranErrors_Sheet1.Columns[_cSuspDT].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdTranErrors_Sheet1.Columns[_cAdjDT].HorizontalAlignment = CellHorizontalAlignment.Center;

            DateTimeCellType dateType = new DateTimeCellType();
            dateType.DateTimeFormat = DateTimeFormat.UserDefined;
            dateType.UserDefinedFormat = "MM/dd/yyyy";

            sprdTranErrors_Sheet1.Columns[_cTxnDT].CellType = dateType;
            sprdTranErrors_Sheet1.Columns[_cSuspDT].CellType = dateType;
            sprdTranErrors_Sheet1.Columns[_cAdjDT].CellType = dateType;

            // Row height also follows the scaled sizer label (18 pixels at design size).
            foreach (Row row in sprdTranErrors_Sheet1.Rows)
            {
                row.VerticalAlignment = CellVerticalAlignment.Center;
                row.Height = col60h20sizer.Height;
            }

            lblTaxpayData.Text = _IC.DMIModule.Module.FindByModNo(_modNo).IDNo;
            // Year and month are joined with a zero-padded month, e.g. year 2021 and month 3 give
            // "2021/03".
            lblyrmnData.Text = _IC.DMIModule.Module.FindByModNo(_modNo).TaxYear.ToString() + "/" + _IC.DMIModule.Module.FindByModNo(_modNo).TaxMonth.ToString().PadLeft(2, '0');
            lblTaxTypeData.Text = _ind.StaticINData.TaxType.FindByTaxType(_IC.DMIModule.Module.FindByModNo(_modNo).TaxType).sDesc;
            lblDescText.Text = _IC.DMIModule.Module.FindByModNo(_modNo).ModDesc;

        }

        /// <summary>
        /// Strips the spread's styled renderers and turns off automatic sizing, cell types and
        /// headings on data binding, so the widths, date cell types and hidden headers set in
        /// LoadErrors survive binding.
        /// </summary>
        private void PreSetGrid(FpSpread sprd, SheetView sprdView)
        {
            // Removes Style1 painted renderer
            sprd.InterfaceRenderer = null;

            // Changes focus indicator to non-printing border type
            sprd.FocusRenderer = new DefaultFocusIndicatorRenderer();

            // Paint columns using custom column header renderer
            sprd.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();

            // Ensures that theme support is disabled
            sprd.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;

            // Paint corner using custom corner button renderer
            sprd.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();

            // Remove style1 painted scrollbars
            sprd.HorizontalScrollBar.Renderer = null;
            sprd.VerticalScrollBar.Renderer = null;

            // Change the GrayArea color so the grid looks appealing with larger
            // font sizes
            sprdView.GrayAreaBackColor = Color.White;

            // Prevents the column widths changed to hard numbers
            sprdView.DataAutoSizeColumns = false;

            // Prevents the type change of cells
            sprdView.DataAutoCellTypes = false;

            // Prevents the column headings being taken from the data source
            sprdView.DataAutoHeadings = false;

        }

        private void btnViewReport_Click(object sender, EventArgs e)
        {
            PrepErrorReport();
        }

        private void btnIgnore_Click(object sender, EventArgs e)
        {
            _ignore = true;
            this.Close();
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void WarnTranErrorsFrm_Load(object sender, EventArgs e)
        {
            // Places the form at a fixed offset from its owner, so the form must be shown with an
            // Owner set.
            Location = new Point(Owner.Location.X + 270, Owner.Location.Y + 170);

            // When refund or credit blocking is on, the user is not offered the choice to ignore
            // errors.
            if (_ind.Features.Contains(FeatureType.BlockRefund) || _ind.Features.Contains(FeatureType.BlockCredit))
            {
                btnIgnore.Visible = false;
            }
            // Only flag 4, the "Transaction Code not found" error, is left out of this count; if
            // every report row has at most that flag, the form ignores the errors without waiting
            // for the user, even when the Ignore button is hidden.
            if (_errReport.Count(b => b.ErrFlag1 || b.ErrFlag2 || b.ErrFlag3 || b.ErrFlag5 || b.ErrFlag6 || b.ErrFlag7) == 0)
            {
                btnIgnore_Click(null, null);
            }
        }

        /// <summary>
        /// Builds the warning report from ErrorReport and runs it with the output option from
        /// pnlOpt, whose hidden radio buttons default to View.
        /// </summary>
        private void PrepErrorReport()
        {
            // Null flags are read as false. drnClass is a six-character code, one position per
            // error kind in the order A flag 4, B flag 6, C flag 3, D flag 1 or 5, E flag 2, F
            // flag 7, with a space where the flag is off; flags 4 and 2 alone give "A   E ".
            var query = _errReport.Select(erow => new
            {
                lvl = 1,
                drnClass = (!erow.IsErrFlag4Null() && erow.ErrFlag4 ? "A" : " ") + (!erow.IsErrFlag6Null() && erow.ErrFlag6 ? "B" : " ") + (!erow.IsErrFlag3Null() && erow.ErrFlag3 ? "C" : " ") + ((!erow.IsErrFlag1Null() && erow.ErrFlag1) || (!erow.IsErrFlag5Null() && erow.ErrFlag5) ? "D" : " ") + (!erow.IsErrFlag2Null() && erow.ErrFlag2 ? "E" : " ") + (!erow.IsErrFlag7Null() && erow.ErrFlag7 ? "F" : " "),
                erow.RefNo,
                erow.TCDesc,
                erow.TranTypeDesc,
                erow.TxnDate,
                erow.AdjDate,
                erow.SuspDate,
                erow.TxnAmt,
                erow.TxnNo,
                ErrFlag1 = (!erow.IsErrFlag1Null() && erow.ErrFlag1),
                ErrFlag2 = (!erow.IsErrFlag2Null() && erow.ErrFlag2),
                ErrFlag3 = (!erow.IsErrFlag3Null() && erow.ErrFlag3),
                ErrFlag4 = (!erow.IsErrFlag4Null() && erow.ErrFlag4),
                ErrFlag5 = (!erow.IsErrFlag5Null() && erow.ErrFlag5),
                ErrFlag6 = (!erow.IsErrFlag6Null() && erow.ErrFlag6),
                ErrFlag7 = (!erow.IsErrFlag7Null() && erow.ErrFlag7)
            });

            DataTable sqlResult = new DataTable();

            using (LinqHelper l = new LinqHelper())
            {
                sqlResult = l.LINQToDataTable(query);
            }

            // Names the detail table the way the report expects its dataset table.
            sqlResult.TableName = "1";

            foreach (DataRow row in sqlResult.Rows)
            {
                // Same MinValue-to-null rule as the grid, so the report prints blank dates rather
                // than the minimum date.
                if (row["TxnDate"] != System.DBNull.Value)
                {
                    if ((DateTime)row["TxnDate"] == DateTime.MinValue)
                    {
                        row["TxnDate"] = System.DBNull.Value;
                    }
                }
                if (row["AdjDate"] != System.DBNull.Value)
                {
                    if ((DateTime)row["AdjDate"] == DateTime.MinValue)
                    {
                        row["AdjDate"] = System.DBNull.Value;
                    }
                }
                if (row["SuspDate"] != System.DBNull.Value)
                {
                    if ((DateTime)row["SuspDate"] == DateTime.MinValue)
                    {
                        row["SuspDate"] = System.DBNull.Value;
                    }
                }
            }
            sqlResult.AcceptChanges();

            // GetHdrTable must run first so its header row exists when it is handed to
            // GetReportDataUtil, which fills it for this module and jurisdiction in UpdateFields.
            SetReportRun ri = new SetReportRun(_IC.MainFrm);
            ri.ReleaseString = _ind.ExecutingAssemblyVersion;
            ri.GetHdrTable();
            using (var grdu = new GetReportDataUtil(ReportRequester.MainModule, _IC))
            {

                grdu.RptFlds = (AnalyzeReportsData.HdrRow)ri.dtHdr.Rows[0];
                grdu.ModNo = this.ModNo;
                grdu.NettingOn = false;
                grdu.Comments = false;
                grdu.PrintParams = true;
                grdu.JurCD = _IC.DMIModule.Module.FindByModNo(_modNo).JurCD;
                // The jurisdiction abbreviation is looked up from the module's jurisdiction code.
                grdu.SelJur = _ind.JurInt.JurisDef.FindByJurCD(grdu.JurCD).Abbr;

                grdu.UpdateFields();

            }
            ri.dtDet = sqlResult;
            ri.ReportTitle = "Module Transaction Warnings";
            // The report layout file is expected in the application root folder.
            ri.ReportFileName = _ind.Root + @"\rpt_warning.rpt";
            ri.ReportOutPanel = pnlOpt;
            ri.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;
            ri.SetCopyRight = ReportingUtils.ReportCopyright.None;
            ri.RunReport();
            ri.Dispose();
        }

        /// <summary>
        /// Maps each set flag on the clicked line to an explanation: 4 code not found, 2 date
        /// sequence, 3 missing adjustment date, 1 or 5 missing suspension date, 6 no date, 7 a
        /// suspect date. The clicked row index picks the _txnerror row, whose RefNo then finds the
        /// matching ErrorReport row.
        /// </summary>
        private void sprdTranErrors_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            string emptySuspDate = "Missing Suspension Date.  Suspension/Equalization entries must have an Adjustment Date and a Suspension/Equalization Date.";
            string dateSeq = "Invalid Date Sequence.  Suspension/Equalization Dates are required to be prior to the Adjustment Date.";
            string emptyAdjDate = "Missing Adjustment Date.  This entry has a Suspension Date but no associated Adjustment Date.  An Adjustment Date is required to complete a Suspension.";
            string tcNotFound = "Transaction Code not found.  The Transaction Code associated with this line is not found in the Transaction Code Table.  Each entry must have a code assigned.  To add a new code, access the Transaction Codes choice from the Menu Bar on the Main Screen under the Utilities option.";
            string noDateEntered = "No Date Entered.  This entry does not have a Transcript Date.";
            string suspectingDate = "One of the dates entered for this record does not appear to be valid.  Double-check all dates.";
            // Messages are appended in a fixed order and only for set flags, so a line with
            // several errors lists each one once.
            DMICustomMessageBox.DMIMessageBox.Show(this, "Error(s) associated with the selected entry: \n\n" +
                ((_errReport.FindByRefNo(_txnerror[e.Row].RefNo).ErrFlag4) ? " - " + tcNotFound + "\n\n" : "") +
                ((_errReport.FindByRefNo(_txnerror[e.Row].RefNo).ErrFlag2) ? " - " + dateSeq + "\n\n" : "") +
                ((_errReport.FindByRefNo(_txnerror[e.Row].RefNo).ErrFlag3) ? " - " + emptyAdjDate + "\r\r" : "") +
                ((_errReport.FindByRefNo(_txnerror[e.Row].RefNo).ErrFlag1 || _errReport.FindByRefNo(_txnerror[e.Row].RefNo).ErrFlag5) ? " - " + emptySuspDate + "\n\n" : "") +
                ((_errReport.FindByRefNo(_txnerror[e.Row].RefNo).ErrFlag6) ? " - " + noDateEntered + "\n\n" : "") +
                ((_errReport.FindByRefNo(_txnerror[e.Row].RefNo).ErrFlag7) ? " - " + suspectingDate + "\n\n" : ""));
        }

    }
}
