/*
 * Shows penalty results that were already computed and stored on an IntNetCtrls object, filling
 * the current and suggested penalty grids of a PenaltyResultsCtrl, and prints penalty reports and
 * estimated-tax forms into a panel the caller passes in. A caller first sets IC and the other
 * properties, then calls LoadPenaltyResultsControl to copy and format the grid data, and later
 * calls RunReports or RunForms to print. Each print path builds a SetReportRun header and has a
 * preparation object turn the computed output tables into a detail table. It then points the
 * header at a report file under the application root and runs it. The properties are plain fields
 * that all three methods share, and RunReports also writes CalcNo as it works. This object owns
 * the two grid tables and reuses them on every load.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DataVdb;
using DMICustomMessageBox;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using InterestNetSingleton;

namespace InterestNet.Results
{
    using TypedDataSets;

    /// <summary>
    /// Fills the current and suggested penalty grids of a PenaltyResultsCtrl and prints penalty
    /// reports and estimated-tax forms for the values set in its properties. It holds no unmanaged
    /// resources; Dispose only sets a flag.
    /// </summary>
    public sealed class PenaltyResultsControl : IDisposable
    {
        /// <summary>
        /// The first Dispose call sets this to true. Later calls, and the finalizer, see it set and
        /// do nothing more.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The application-wide instance. It supplies the report root folder, the assembly version
        /// printed on every report header and, for the accuracy-related extra report, the
        /// jurisdiction list.
        /// </summary>
        private readonly IntNetAppObj _ind;

        
        /// <summary>
        /// The control this object works for: its two grids are filled, its FormVisible flag is
        /// set, and it owns every message box shown here. The constructor sets it once.
        /// </summary>
        private PenaltyResultsCtrl _penaltyResutls;

        private IntNetCtrls _IC;

        /// <summary>
        /// These are private copies that back the grids. Each load empties them, merges in the rows
        /// from IC.PenaltyData and binds them as data sources, so the grids never point at the
        /// computed data set itself.
        /// </summary>
        private PenaltySystemData.PenCurrentDataTable _current;
        private PenaltySystemData.PenSuggestDataTable _suggest;

        /// <summary>
        /// Every preparation object gets this module number, and it is used in the PenFraudIntComp
        /// filter and the PenEstIndCalc lookup. The accuracy-related extra report takes its module
        /// number from AccRSelectPenalty instead.
        /// </summary>
        private int _modNo;

        private int _penNo;

        /// <summary>
        /// Read only as a gate in the fraud and accuracy branch of RunReports, where zero stops the
        /// run. The preparation object there is given the run method held on AccRSelectPenalty, not
        /// this value.
        /// </summary>
        private int _rmNo;

        private int _returnDueDate;

        private int _electronic;

        private int _depositStatus;

        /// <summary>
        /// Before they read this field, the late filing and late payment blocks of RunReports
        /// assign it from pen_res, or set it to 1. The 100003 block takes its calculation numbers
        /// from ftp_a3 rows and leaves this field alone.
        /// </summary>
        private int _calcNo;

        private string _calcDesc;

        /// <summary>
        /// The estimated-tax preparation objects and the form table builder get this year. It also
        /// selects the year-specific form and schedule files in RunForms and decides FormVisible at
        /// the end of a load.
        /// </summary>
        private int _formYear;

        /// <summary>
        /// The estimated-tax preparation objects receive this as TaxYearEnd, and the form table
        /// builder in RunForms receives it as TaxPeriod.
        /// </summary>
        private DateTime _taxYearEnd;

        /// <summary>
        /// The two tables are created once here and refilled on every load.
        /// </summary>
        public PenaltyResultsControl(PenaltyResultsCtrl ctrl)
        {
            // The constructor keeps the control only. IC and the other properties stay unset until
            // the caller assigns them.
            _penaltyResutls = ctrl;

            // The shared instance is taken once and kept for the object's lifetime.
            _ind = IntNetAppObj.Instance;
            // The empty typed tables have the same schema as PenaltyData's PenCurrent and
            // PenSuggest. Each load merges into them, so they must exist before the first load.
            _current = new PenaltySystemData.PenCurrentDataTable();
            _suggest = new PenaltySystemData.PenSuggestDataTable();

        }

        #region Public Interface

        /// <summary>
        /// This must be set before any load or print, since every method reads the computed data
        /// through it.
        /// </summary>
        public IntNetCtrls IC
        {
            get => _IC;
            set => _IC = value;
        }

        /// <summary>
        /// The value is copied into each preparation object before PrepartData runs. Changing it
        /// after a load affects only later print calls.
        /// </summary>
        public int ModNo
        {
            get => _modNo;
            set => _modNo = value;
        }

        /// <summary>
        /// Penalty code. RunReports branches on 100001 to 100003, 101001 (2220), 101002 (2210) and
        /// 102000 to 103005.
        /// </summary>
        public int PenNo
        {
            get => _penNo;
            set => _penNo = value;
        }

        /// <summary>
        /// Only the zero test in the fraud and accuracy branch reads this value.
        /// </summary>
        public int RMNo
        {
            get => _rmNo;
            set => _rmNo = value;
        }

        public int ReturnDueDate
        {
            get => _returnDueDate;
            set => _returnDueDate = value;
        }

        public int Electronic
        {
            get => _electronic;
            set => _electronic = value;
        }

        public int DepositStatus
        {
            get => _depositStatus;
            set => _depositStatus = value;
        }

        public int CalcNo
        {
            get => _calcNo;
            set => _calcNo = value;
        }

        public string CalcDesc
        {
            get => _calcDesc;
            set => _calcDesc = value;
        }

        /// <summary>
        /// Selects the form and schedule files; only 2000 to 2020 have them.
        /// </summary>
        public int FormYear
        {
            get => _formYear;
            set => _formYear = value;
        }

        public DateTime TaxYearEnd
        {
            get => _taxYearEnd;
            set => _taxYearEnd = value;
        }

        /// <summary>
        /// When IC has no main form or no penalty data, this shows an error and leaves the grids as
        /// they were.
        /// </summary>
        public void LoadPenaltyResultsControl()

        {
            // Each early return leaves the grids bound to whatever the last successful load gave
            // them.
            if (_IC.MainFrm == null)
            {
                DMIMessageBox.Show(_penaltyResutls, "Main instance data structure not loaded - set property IC.", "System Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (_IC.PenaltyData == null)
            {
                DMIMessageBox.Show(_penaltyResutls, "Penalty System Data is null.", "System Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Without the Clear, a second load would merge onto the rows left from the previous
            // one.
            _current.Clear();
            _suggest.Clear();

            // Merge adds rows to this control's own table. The null-date edits that follow change
            // those copies, and the tables on IC.PenaltyData stay as they were.
            _current.Merge(_IC.PenaltyData.PenCurrent);
            _suggest.Merge(_IC.PenaltyData.PenSuggest);

            // DateTime.MinValue stands for "no date" here. Setting it to null leaves the grid cell
            // blank instead of showing the minimum date. The suggested rows get the same treatment
            // below.
            foreach (PenaltySystemData.PenCurrentRow row in _current)
            {
                // The IsAdjDateNull test comes first because reading a typed column that holds
                // DBNull throws. A date that is already null is left alone.
                if (!row.IsAdjDateNull() && row.AdjDate == DateTime.MinValue)
                {
                    row.SetAdjDateNull();
                }

                if (!row.IsSuspDateNull() && row.SuspDate == DateTime.MinValue)
                {
                    row.SetSuspDateNull();
                }

                if (!row.IsTranDateNull() && row.TranDate == DateTime.MinValue)
                {
                    row.SetTranDateNull();
                }
            }

            // This loop is the same date check as the one above, run on the suggested table.
            foreach (PenaltySystemData.PenSuggestRow row in _suggest)
            {
                if (!row.IsAdjDateNull() && row.AdjDate == DateTime.MinValue)
                {
                    row.SetAdjDateNull();
                }

                if (!row.IsSuspDateNull() && row.SuspDate == DateTime.MinValue)
                {
                    row.SetSuspDateNull();
                }

                if (!row.IsTranDateNull() && row.TranDate == DateTime.MinValue)
                {
                    row.SetTranDateNull();
                }
            }

            // Binding comes before the formatting because the widths, alignment and cell type
            // below index columns 0 to 4 of the bound sheet. The bound tables need at least five
            // columns.
            _penaltyResutls.SuggestedList.DataSource = _suggest;
            // The suggested grid is bound first and formatted first. The current grid follows the
            // same steps, with extra marker-row handling.
            _penaltyResutls.CurrentList.DataSource = _current;

            // One cell type serves both grids, so a change to its settings changes the amount
            // column of both.
            NumberCellType rowCellType;

            // Amounts are capped at about plus or minus 99,999,999,999.99. Negatives show in red
            // and in parentheses, so -1250 shows as (1,250). This one instance is shared by column
            // 2 of both grids.
            rowCellType = new NumberCellType
                          {
                              NegativeRed = true,
                              NegativeFormat = NegativeFormat.Parentheses,
                              MaximumValue = 9.999999999999E+10,
                              MinimumValue = -9.999999999999E+10,
                              Separator = ",",
                              ShowSeparator = true
                          };

            // The five widths add up to 365, and both grids use the same widths. The first column
            // is kept narrow because label rows are spanned across all five.
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[0].Width = 40;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[1].Width = 60;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[2].Width = 105;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[2].CellType = rowCellType;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[3].Width = 80;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[4].Width = 80;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[0].HorizontalAlignment = CellHorizontalAlignment.Left;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[1].HorizontalAlignment = CellHorizontalAlignment.Center;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Right;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Center;
            _penaltyResutls.SuggestedList.ActiveSheet.Columns[4].HorizontalAlignment = CellHorizontalAlignment.Center;

            // A row whose first cell is not numeric is a label row. Spanning it over all five
            // columns lets its text run the full width of the grid.
            foreach (Row row in _penaltyResutls.SuggestedList.ActiveSheet.Rows)
            {
                // The first cell's text is trimmed before the numeric test. The test decides
                // whether the row holds data or is a label.
                var tritem = _penaltyResutls.SuggestedList.ActiveSheet.Cells[row.Index, 0].Value.ToString().Trim();
                if (!DataUtil.IsNumeric(tritem))
                {
                    // AddSpanCell takes the row, the starting column, the row count and the column
                    // count. So 1 and 5 merge columns 0 to 4 of that one row into a single cell.
                    _penaltyResutls.SuggestedList.ActiveSheet.AddSpanCell(row.Index, 0, 1, 5);
                }
            }

            // After binding and spanning, no cell is left highlighted in the suggested grid.
            _penaltyResutls.SuggestedList.ActiveSheet.ClearSelection();

            _penaltyResutls.CurrentList.ActiveSheet.Columns[0].Width = 40;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[1].Width = 60;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[2].Width = 105;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[2].CellType = rowCellType;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[3].Width = 80;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[4].Width = 80;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[0].HorizontalAlignment = CellHorizontalAlignment.Left;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[1].HorizontalAlignment = CellHorizontalAlignment.Center;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Right;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Center;
            _penaltyResutls.CurrentList.ActiveSheet.Columns[4].HorizontalAlignment = CellHorizontalAlignment.Center;

            foreach (Row row in _penaltyResutls.CurrentList.ActiveSheet.Rows)
            {
                // Each bound row is looked at once. Its first cell holds either a number, one of
                // the two marker strings or label text.
                var ritem = _penaltyResutls.CurrentList.ActiveSheet.Cells[row.Index, 0].Value.ToString().Trim();
                // The two marker values are tested before the numeric check, since both are
                // non-numeric and would otherwise be spanned like ordinary labels.
                if (ritem == "totalheader")
                {
                    // The marker row becomes a dashed rule: a line of dashes, spanned over five
                    // columns, with a row height of 4.
                    _penaltyResutls.CurrentList.ActiveSheet.Cells[row.Index, 0].Value = "                                                     --------------- ";
                    // The dashes are written into the cell value first, so the span shows the new
                    // text and not the marker.
                    _penaltyResutls.CurrentList.ActiveSheet.AddSpanCell(row.Index, 0, 1, 5);
                    _penaltyResutls.CurrentList.ActiveSheet.SetRowHeight(row.Index, 4);
                    // The dashes are centred vertically in the 4-high row, which makes them read
                    // as a thin rule.
                    _penaltyResutls.CurrentList.ActiveSheet.Rows[row.Index].VerticalAlignment = CellVerticalAlignment.Center;
                }
                else if (ritem == "total")
                {
                    // Only the marker text is blanked; the row's other cells keep their values.
                    _penaltyResutls.CurrentList.ActiveSheet.Cells[row.Index, 0].Value = "";
                }
                else if (!DataUtil.IsNumeric(ritem))
                {
                    _penaltyResutls.CurrentList.ActiveSheet.AddSpanCell(row.Index, 0, 1, 5);
                }
            }

            // The selection is cleared after the marker rows are rewritten, so the current grid
            // also opens with nothing selected.
            _penaltyResutls.CurrentList.ActiveSheet.ClearSelection();

            // Forms exist only for 2220 (101001) and 2210 (101002) for form years 2000 to 2020.
            // RunForms picks its files by the same code and year.
            if ((_penNo == 101001 || _penNo == 101002) && _formYear >= 2000 && _formYear <= 2020)
            {
                // FormVisible is set again on every load. A load for another code or year hides
                // the forms a previous load showed.
                _penaltyResutls.FormVisible = true;
            }
            else
            {
                _penaltyResutls.FormVisible = false;
            }
        }

        /// <summary>
        /// Prints the reports for PenNo into the given panel. Any other code prints nothing.
        /// </summary>
        public void RunReports(Control _reportOption)
        {
            // This check applies to every penalty code, including the estimated-tax codes whose
            // branches do not read pen_res.
            if (_IC.CompPenOut == null || _IC.CompPenOut.pen_res == null)
            {
                // The method returns right after the message, so no block below runs and no report
                // is printed.
                DMIMessageBox.Show(_penaltyResutls, "The data files necessary to run this report do not exist.  Try running the computations again.",
                    "Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The three blocks below are independent. Each runs when its table has rows, so one
            // call can print several reports, and 100003 prints one per calculation number.
            if (DataUtil.Between(_penNo, 100001, 100003))
            {
                // ftf_a1 is a typed output table, and Count is its row count. With no rows, the
                // late filing report is skipped without a message.
                if (_IC.CompPenOut.ftf_a1.Count > 0)
                {
                    // Select runs twice with the same filter: once to test for a match and once to
                    // read the first match. For example, pen_res rows with pencode 100001 and pnum
                    // values 3 and 4 give a CalcNo of 3, whichever of 100001 to 100003 PenNo
                    // holds.
                    if (_IC.CompPenOut.pen_res.Select("pencode = 100001").Length > 0)
                    {
                        // This writes the field behind CalcNo, so after RunReports the property
                        // holds the pnum chosen for the last late filing or late payment report.
                        // When pen_res has no row with pencode 100001, the calculation number
                        // falls back to 1.
                        _calcNo = (int)_IC.CompPenOut.pen_res.Select("pencode = 100001")[0]["pnum"];
                    }
                    else { _calcNo = 1; }

                    // Create header report object and fill data

                    var rptHeader = new SetReportRun(_IC.MainFrm);

                    rptHeader.ReleaseString = _ind.ExecutingAssemblyVersion;
                    // GetHdrTable fills dtHdr. The cast of Rows[0] below expects that table to
                    // hold at least one header row.
                    rptHeader.GetHdrTable();

                    AnalyzeReportsData.HdrDataTable dtHdr = rptHeader.dtHdr;
                    AnalyzeReportsData.HdrRow rHdr = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                    using (var prepData = new PrepFTFa1(_IC))
                    {
                        prepData.ModNo = _modNo;
                        // The code is fixed at 100001 rather than taken from PenNo. PenNo only
                        // chooses the branch, and the rows in ftf_a1 decide whether this report
                        // prints.
                        prepData.PenNo = 100001;
                        prepData.CalcNo = _calcNo;
                        // The penalty summary comes from the late filing and late payment
                        // selection held on IC. It is shared with the two late payment blocks
                        // below.
                        prepData.PenSum = _IC.FTFPSelectPenalty._ftfpp.Penalties;
                        // PrepartData fills dtDet and Ctitle1. Both are read only after this call
                        // returns.
                        prepData.PrepartData();
                        rptHeader.dtDet = prepData.dtDet;

                        // A report runs only when preparation returned detail rows. Otherwise
                        // nothing is shown and no message is given.
                        if (rptHeader.dtDet != null && rptHeader.dtDet.Rows.Count > 0)
                        {
                            rptHeader.ReportTitle = prepData.Ctitle1 + " Penalty";
                            // The path is the application root plus a backslash and the report
                            // file name. rpt_penftfa1.rpt is the layout used only by the late
                            // filing block.
                            rptHeader.ReportFileName = _ind.Root + "\\rpt_penftfa1.rpt";
                            // The output control must be a Panel, or this cast throws.
                            rptHeader.ReportOutPanel = (Panel)_reportOption;
                            rptHeader.SetCopyRight = ReportingUtils.ReportCopyright.Copyright2003;
                            rptHeader.RunReport();
                        }
                    }
                }

                // Late payment uses the same pattern as late filing: choose a calculation number
                // from pen_res, prepare the detail and run only when rows come back.
                if (_IC.CompPenOut.ftp_a2.Count > 0)
                {
                    if (_IC.CompPenOut.pen_res.Select("pencode = 100002").Length > 0)
                    {
                        _calcNo = (int)_IC.CompPenOut.pen_res.Select("pencode = 100002")[0]["pnum"];
                    }
                    else { _calcNo = 1; }

                    var rptHeader = new SetReportRun(_IC.MainFrm);

                    rptHeader.ReleaseString = _ind.ExecutingAssemblyVersion;
                    rptHeader.GetHdrTable();

                    AnalyzeReportsData.HdrDataTable dtHdr = rptHeader.dtHdr;
                    AnalyzeReportsData.HdrRow rHdr = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                    // PrepFTP serves both this block and the 100003 block. The PenNo given to it,
                    // 100002 or 100003, is what tells the two apart.
                    using (var prepData = new PrepFTP(_IC))
                    {
                        prepData.ModNo = _modNo;
                        prepData.PenNo = 100002;
                        prepData.CalcNo = _calcNo;
                        prepData.PenSum = _IC.FTFPSelectPenalty._ftfpp.Penalties;
                        prepData.PrepartData();
                        rptHeader.dtDet = prepData.dtDet;

                        if (rptHeader.dtDet != null && rptHeader.dtDet.Rows.Count > 0)
                        {
                            rptHeader.ReportTitle = prepData.Ctitle1 + " Penalty";
                            // The 100002 and 100003 blocks share this layout file. The titles they
                            // print come from the preparation object's Ctitle1.
                            rptHeader.ReportFileName = _ind.Root + "\\rpt_penftp.rpt";
                            rptHeader.ReportOutPanel = (Panel)_reportOption;
                            rptHeader.SetCopyRight = ReportingUtils.ReportCopyright.Copyright2003;
                            rptHeader.RunReport();
                        }
                    }
                }

                // Unlike the two blocks above, this one does not read pen_res. The calculation
                // numbers come from the ftp_a3 rows themselves.
                if (_IC.CompPenOut.ftp_a3.Count > 0)
                {
                    // ToTable with distinct set to true keeps one row per pnum, so one report runs
                    // per calculation number. For example, pnum values 1, 1, 2 give two reports.
                    var idt = new DataView(_IC.CompPenOut.ftp_a3).ToTable("Pnums", true, "pnum");
                    foreach (DataRow row in idt.Rows)
                    {
                        // A header is created for each distinct pnum, so every report in the loop
                        // starts with a fresh header table.
                        var rptHeader = new SetReportRun(_IC.MainFrm);

                        rptHeader.ReleaseString = _ind.ExecutingAssemblyVersion;
                        rptHeader.GetHdrTable();

                        AnalyzeReportsData.HdrDataTable dtHdr = rptHeader.dtHdr;
                        // ReSharper disable once UnusedVariable
                        AnalyzeReportsData.HdrRow rHdr = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                        using (var prepData = new PrepFTP(_IC))
                        {
                            prepData.ModNo = _modNo;
                            prepData.PenNo = 100003;
                            // The pnum column is unboxed straight to int, so it must hold an int
                            // value.
                            prepData.CalcNo = (int)row["pnum"];
                            prepData.PenSum = _IC.FTFPSelectPenalty._ftfpp.Penalties;
                            prepData.PrepartData();
                            rptHeader.dtDet = prepData.dtDet;

                            if (rptHeader.dtDet != null && rptHeader.dtDet.Rows.Count > 0)
                            {
                                rptHeader.ReportTitle = prepData.Ctitle1 + " Penalty";
                                rptHeader.ReportFileName = _ind.Root + "\\rpt_penftp.rpt";
                                rptHeader.ReportOutPanel = (Panel)_reportOption;
                                rptHeader.SetCopyRight = ReportingUtils.ReportCopyright.Copyright2003;
                                rptHeader.RunReport();
                            }
                        }
                    }
                }
            }
            else if (_penNo == 101001)
            {
                // Estmated Pay Penalties (2220)

                var rptHeader = new SetReportRun(_IC.MainFrm);

                // The 2220 branch prints exactly one report, built from the estimated-tax
                // preparation for the corporation case.
                rptHeader.ReleaseString = _ind.ExecutingAssemblyVersion;
                rptHeader.GetHdrTable();
                rptHeader.SetCopyRight = ReportingUtils.ReportCopyright.Copyright2004;

                AnalyzeReportsData.HdrDataTable dtHdr = rptHeader.dtHdr;
                // ReSharper disable once UnusedVariable
                AnalyzeReportsData.HdrRow rHdr = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                using (var PrepData = new PrepEstPayCorp(_IC))
                {
                    // FormYear and TaxYearEnd are set before PrepartData, along with the module
                    // and penalty numbers. Here PenNo passes through unchanged as 101001.
                    PrepData.FormYear = _formYear;
                    PrepData.TaxYearEnd = _taxYearEnd;
                    PrepData.ModNo = _modNo;
                    PrepData.PenNo = _penNo;
                    PrepData.PrepartData();
                    rptHeader.dtDet = PrepData.dtDet;

                    if (rptHeader.dtDet != null && rptHeader.dtDet.Rows.Count > 0)
                    {
                        rptHeader.ReportTitle = "Estimated Tax Penalty (2220)";
                        // A fixed file name is used for the 2220 calculation report. RunForms
                        // chooses this same file for its RepType 2 report.
                        rptHeader.ReportFileName = _ind.Root + "\\rpt_2220calc.rpt";
                        rptHeader.ReportOutPanel = (Panel)_reportOption;
                        rptHeader.RunReport();
                    }
                }

                // The header is disposed explicitly once the preparation object's using block has
                // ended.
                rptHeader.Dispose();
            }
            else if (_penNo == 101002)
            {
                // Estmated Pay Penalties (2210)

                var rptHeader = new SetReportRun(_IC.MainFrm);

                rptHeader.ReleaseString = _ind.ExecutingAssemblyVersion;
                rptHeader.GetHdrTable();

                AnalyzeReportsData.HdrDataTable dtHdr = rptHeader.dtHdr;
                // ReSharper disable once UnusedVariable
                AnalyzeReportsData.HdrRow rHdr = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                // PrepEstPayInd is the individual counterpart of PrepEstPayCorp above and is given
                // the same four inputs.
                using (var PrepData = new PrepEstPayInd(_IC))
                {
                    PrepData.FormYear = _formYear;
                    PrepData.TaxYearEnd = _taxYearEnd;
                    PrepData.ModNo = _modNo;
                    PrepData.PenNo = _penNo;
                    PrepData.PrepartData();
                    rptHeader.dtDet = PrepData.dtDet;

                    if (rptHeader.dtDet != null && rptHeader.dtDet.Rows.Count > 0)
                    {
                        rptHeader.ReportTitle = "Estimated Tax Penalty (2210)";
                        // The 2210 calculation report uses a fixed file. RunForms chooses the same
                        // file for its RepType 2 report.
                        rptHeader.ReportFileName = _ind.Root + "\\rpt_2210calc.rpt";
                        rptHeader.ReportOutPanel = (Panel)_reportOption;
                        rptHeader.RunReport();
                    }
                }

                rptHeader.Dispose();
            }
            else if (DataUtil.Between(_penNo, 102000, 103005))
            {
                // rs is reused for the pen_tranres and pen_trandata selections below. Each Select
                // replaces it.
                DataRow[] rs;

                // A zero run method stops before any fraud or accuracy report runs.
                if (_rmNo == 0)
                {
                    DMIMessageBox.Show(_penaltyResutls, "Missing Run Method.",
                        "Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // With no frdacc rows, nothing is printed and no message is shown, even though a
                // run method is present.
                if (_IC.CompPenOut.frdacc.Count > 0)
                {
                    // One report is printed per frdacc row, each for its own penalty code and
                    // calculation number.
                    foreach (PenaltyCompOut.frdaccRow row in _IC.CompPenOut.frdacc)
                    {
                        // The flag starts false for each frdacc row. Only that row's own
                        // preparation can turn on the extra reports.
                        bool interestComponant = false;

                        // Start regular penalty processing

                        var rptHeader = new SetReportRun(_IC.MainFrm);

                        rptHeader.ReleaseString = _ind.ExecutingAssemblyVersion;
                        rptHeader.GetHdrTable();

                        AnalyzeReportsData.HdrDataTable dtHdr = rptHeader.dtHdr;
                        // ReSharper disable once UnusedVariable
                        AnalyzeReportsData.HdrRow rHdr = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                        using (var prepData = new PrepFraudAccuracy(_IC))
                        {
                            prepData.ModNo = _modNo;
                            // Each row's pencode and pnum decide the preparation, so one call can
                            // print reports for several codes within 102000 to 103005.
                            prepData.PenNo = row.pencode;
                            prepData.CalcNo = row.pnum;
                            prepData.RMNo = _IC.AccRSelectPenalty._arp.RMNo;
                            // The run method and the penalty list come from the accuracy-related
                            // selection on IC, not from this object's properties.
                            prepData.Penalties = _IC.AccRSelectPenalty._arp.Penalties;
                            prepData.PrepartData();
                            // This is read before the detail report runs, and it decides whether
                            // the two extra per-run reports follow.
                            interestComponant = prepData.InterestComponant;
                            rptHeader.dtDet = prepData.dtDet;

                            if (rptHeader.dtDet != null && rptHeader.dtDet.Rows.Count > 0)
                            {
                                rptHeader.ReportTitle = prepData.Ctitle1 + " Penalty";
                                rptHeader.ReportFileName = _ind.Root + "\\rpt_penfrdacc.rpt";
                                rptHeader.ReportOutPanel = (Panel)_reportOption;
                                rptHeader.SetCopyRight = ReportingUtils.ReportCopyright.Copyright2003;
                                rptHeader.RunReport();
                            }

                            if (interestComponant)
                            {
                                // Need to run the two acurracy report table summaries again

                                for (int c = 1; c < 3; c ++)
                                {
                                    // Need to prep the results tables for the accuracy related report


                                    var g = new AccuracyRelateReport();

                                    // The extra report is built only when PenFraudIntComp holds a
                                    // row for this module, penalty code and calculation number.
                                    if (_IC.DMIPenFraud.PenFraudIntComp.Select("ModNo=" + _modNo.ToString()
                                            + " and PenNo=" + row.pencode.ToString()
                                            + " and CalcNo=" + row.pnum.ToString()).Count() > 0)
                                    {
                                        PenaltyCompOut.pen_tranresDataTable dt = _IC.CompPenOut.pen_tranres;
                                        // Only transaction results for this run number, penalty
                                        // code and calculation number are copied. The pen_trandata
                                        // and pen_trantest selections below use the same three
                                        // terms.
                                        rs = dt.Select("Run_No=" + c.ToString() + " and pencode =" + row.pencode + " and pnum=" + row.pnum);

                                        foreach (DataRow row1 in rs)
                                        {
                                            var u = (PenaltyCompOut.pen_tranresRow)row1;
                                            // ImportRow adds a copy of the row to the report
                                            // table, so the computed output tables are left as
                                            // they are.
                                            g.pen_tranres.ImportRow(u);
                                        }

                                        PenaltyCompOut.pen_trandataDataTable dtData = _IC.CompPenOut.pen_trandata;
                                        rs = dtData.Select("Run_No=" + c.ToString() + " and pencode =" + row.pencode + " and pnum=" + row.pnum);
                                        foreach (DataRow row1 in rs)
                                        {
                                            var u = (PenaltyCompOut.pen_trandataRow)row1;
                                            g.pen_trandata.ImportRow(u);
                                        }

                                        // The test rows are gathered like the two tables above,
                                        // but through an index loop over the returned array.
                                        DataRow[] dr = _IC.CompPenOut.pen_trantest.Select("Run_No=" + c.ToString() + " and pencode =" + row.pencode + " and pnum=" + row.pnum);

                                        for (int i = 0; i < dr.Length; i++)
                                        {
                                            var u = (PenaltyCompOut.pen_trantestRow)dr[i];
                                            g.pen_trantest.ImportRow(u);
                                        }

                                        // Create header report object and fill data

                                        var rptHdr = new SetReportRun(_IC.MainFrm);

                                        rptHdr.ReleaseString = _ind.ExecutingAssemblyVersion;
                                        rptHdr.GetHdrTable();

                                        AnalyzeReportsData.HdrDataTable htDtHdr = rptHdr.dtHdr;
                                        AnalyzeReportsData.HdrRow hrHdr = (AnalyzeReportsData.HdrRow)htDtHdr.Rows[0];

                                        using (var dataUtil = new GetReportDataUtil(ReportRequester.PenalyReports, _IC))
                                        {
                                            // The data helper takes its caller and its header
                                            // fields before GetData runs. GetData can then change
                                            // the header fields it was given.
                                            dataUtil.Caller = _IC.ParentAccuracyRelated;
                                            dataUtil.RptFlds = hrHdr;
                                            // The same number 510 is set as RepNo and passed to
                                            // SetReportName to name the report file.
                                            dataUtil.RepNo = 510;
                                            // The module number here comes from the
                                            // accuracy-related selection, unlike the ModNo given
                                            // to PrepFraudAccuracy above.
                                            dataUtil.ModNo = _IC.AccRSelectPenalty._arp.ModNo;
                                            // PrintParams is set to true for every extra report
                                            // built here.
                                            dataUtil.PrintParams = true;
                                            dataUtil.JurCD = 1;
                                            // Jurisdiction code 1 supplies both the code and its
                                            // description.
                                            dataUtil.SelJur =
                                                _ind.JurInt.JurisDef.FindByJurCD(1).sDesc;
                                            // The AccuracyRelateReport filled above is what
                                            // GetData turns into the detail table.
                                            dataUtil.AccR = g;
                                            rptHdr.dtDet = dataUtil.GetData();
                                            // The title comes from the header fields as GetData
                                            // leaves them, so it must be read after that call.
                                            hrHdr = dataUtil.RptFlds;

                                            rptHdr.ReportTitle = hrHdr.RptTitle;
                                            // The file name is joined to the application root with
                                            // a backslash, just as the fixed names elsewhere are.
                                            rptHdr.ReportFileName = _ind.Root + "\\" + dataUtil.SetReportName(510);
                                            rptHdr.ReportOutPanel = (Panel)_reportOption;
                                            rptHdr.RunReport();
                                        }

                                        // The extra header is disposed once per run number that
                                        // had a PenFraudIntComp match. Run numbers without a match
                                        // create only the empty AccuracyRelateReport.
                                        rptHdr.Dispose();
                                    }
                                }
                            }
                        }

                        // The row's own header is disposed after its detail report and any extra
                        // reports have run.
                        rptHeader.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Prints the estimated-tax forms listed in EstimatedPayReports. PenNo is expected to be
        /// 101001 or 101002.
        /// </summary>
        public void RunForms(Control _reportOption)
        {
            // The name holds its value across rows of the loop below. Each RepType branch assigns
            // it only for the years and codes it lists.
            object reportname = null;
            bool farmer = false;

            // For 2210, a PenEstIndCalc row must exist for this module and penalty. A Farmer value
            // of 1 switches to the farmer forms.
            if ((_penNo == 101002) && _IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(_modNo, _penNo).Farmer == 1)
            {
                farmer = true;
            }

            // A farmer 2210 gives addOn "-F" and the title "Form 2210-F". Every other case adds
            // nothing.
            string addOn = farmer ? "-F" : "";



            System.Data.DataTable dt1 = new System.Data.DataTable();
            System.Data.DataTable dt2 = new System.Data.DataTable();
            System.Data.DataTable dt3 = new System.Data.DataTable();

            // The three tables are taken before the preparation object is disposed. dt1 feeds the
            // form, dt2 the calculation and dt3 the schedule.
            using (PrepEstimatePayFormReports dt = new PrepEstimatePayFormReports())
            {
                dt.IC = _IC;
                dt.ModNo = _modNo;
                dt.PenNo = _penNo;
                dt.TaxPeriod = _taxYearEnd;
                dt.FormYear = _formYear;
                dt.Release = "";
                // BuildReportTables fills Rep1, Rep1Calc and Rep2 from the inputs above. They are
                // read before the using block ends.
                dt.BuildReportTables();

                dt1 = dt.Rep1;
                dt2 = dt.Rep1Calc;
                dt3 = dt.Rep2;
            }

            // All three tables get the name "1" before any of them is bound to the header.
            dt1.TableName = "1";
            dt2.TableName = "1";
            dt3.TableName = "1";

            // Crystal Reports is getting very pickey about bad dates - so far this correction is successful

            foreach (DataRow row in dt2.Rows)
            {
                // Each test checks DBNull before the cast, because casting DBNull to DateTime
                // throws. Only dt2 gets this cleaning; dt1 and dt3 are passed on as built.
                if (row["inst_due"] != System.DBNull.Value && (DateTime)row["inst_due"] == DateTime.MinValue)
                {
                    row["inst_due"] = System.DBNull.Value;
                }

                if (row["inst_pdate"] != System.DBNull.Value && (DateTime)row["inst_pdate"] == DateTime.MinValue)
                {
                    row["inst_pdate"] = System.DBNull.Value;
                }

                if (row["qtrstart"] != System.DBNull.Value && (DateTime)row["qtrstart"] == DateTime.MinValue)
                {
                    row["qtrstart"] = System.DBNull.Value;
                }

                if (row["qtrend"] != System.DBNull.Value && (DateTime)row["qtrend"] == DateTime.MinValue)
                {
                    row["qtrend"] = System.DBNull.Value;
                }

                if (row["perstart"] != System.DBNull.Value && (DateTime)row["perstart"] == DateTime.MinValue)
                {
                    row["perstart"] = System.DBNull.Value;
                }

                if (row["perend"] != System.DBNull.Value && (DateTime)row["perend"] == DateTime.MinValue)
                {
                    row["perend"] = System.DBNull.Value;
                }

                if (row["trandate"] != System.DBNull.Value && (DateTime)row["trandate"] == DateTime.MinValue)
                {
                    row["trandate"] = System.DBNull.Value;
                }

                if (row["suspdate"] != System.DBNull.Value && (DateTime)row["suspdate"] == DateTime.MinValue)
                {
                    row["suspdate"] = System.DBNull.Value;
                }

                if (row["adjdate"] != System.DBNull.Value && (DateTime)row["adjdate"] == DateTime.MinValue)
                {
                    row["adjdate"] = System.DBNull.Value;
                }
            }


            // Create header report class and fill data
            var rptHeader = new SetReportRun(_IC.MainFrm);
            rptHeader.ReleaseString = _ind.ExecutingAssemblyVersion;
            rptHeader.GetHdrTable();

            AnalyzeReportsData.HdrDataTable dtHdr = rptHeader.dtHdr;
            // ReSharper disable once UnusedVariable
            AnalyzeReportsData.HdrRow rHdr = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

            // Each EstimatedPayReports row prints one report, chosen by RepType: 1 the form, 2 the
            // calculation, 3 the schedule. Other values print nothing. The header object is
            // reused, and each run replaces its detail table and title.
            foreach (PenaltySystemData.EstimatedPayReportsRow row1 in _IC.PenaltyData.EstimatedPayReports)
            {
                if (row1.RepType == 1)
                {
                    // File names join the form with the last two digits of the form year, so 2014
                    // gives rpt_2220_14.rpt. Only years 2000 to 2020 are listed.
                    if (_penNo == 101001)
                    {
                        // Each year from 2000 to 2020 maps to its own file, with the year's last
                        // two digits as the suffix.
                        if (_formYear == 2000)
                        {
                            reportname = "rpt_2220_00.rpt";
                        }
                        else if (_formYear == 2001)
                        {
                            reportname = "rpt_2220_01.rpt";
                        }
                        else if (_formYear == 2002)
                        {
                            reportname = "rpt_2220_02.rpt";
                        }
                        else if (_formYear == 2003)
                        {
                            reportname = "rpt_2220_03.rpt";
                        }
                        else if (_formYear == 2004)
                        {
                            reportname = "rpt_2220_04.rpt";
                        }
                        else if (_formYear == 2005)
                        {
                            reportname = "rpt_2220_05.rpt";
                        }
                        else if (_formYear == 2006)
                        {
                            reportname = "rpt_2220_06.rpt";
                        }
                        else if (_formYear == 2007)
                        {
                            reportname = "rpt_2220_07.rpt";
                        }
                        else if (_formYear == 2008)
                        {
                            reportname = "rpt_2220_08.rpt";
                        }
                        else if (_formYear == 2009)
                        {
                            reportname = "rpt_2220_09.rpt";
                        }
                        else if (_formYear == 2010)
                        {
                            reportname = "rpt_2220_10.rpt";
                        }
                        else if (_formYear == 2011)
                        {
                            reportname = "rpt_2220_11.rpt";
                        }
                        else if (_formYear == 2012)
                        {
                            reportname = "rpt_2220_12.rpt";
                        }
                        else if (_formYear == 2013)
                        {
                            reportname = "rpt_2220_13.rpt";
                        }
                        else if (_formYear == 2014)
                        {
                            reportname = "rpt_2220_14.rpt";
                        }
                        else if (_formYear == 2015)
                        {
                            reportname = "rpt_2220_15.rpt";
                        }
                        else if (_formYear == 2016)
                        {
                            reportname = "rpt_2220_16.rpt";
                        }
                        else if (_formYear == 2017)
                        {
                            reportname = "rpt_2220_17.rpt";
                        }
                        else if (_formYear == 2018)
                        {
                            reportname = "rpt_2220_18.rpt";
                        }
                        else if (_formYear == 2019)
                        {
                            reportname = "rpt_2220_19.rpt";
                        }
                        else if (_formYear == 2020)
                        {
                            reportname = "rpt_2220_20.rpt";
                        }
                    }
                    else
                    { // 2210
                        // Farmers get the 2210F files, for example rpt_2210F_14.rpt for 2014.
                        if (farmer == false)
                        {
                            // For 2210 without the farmer flag, the files follow the same year
                            // pattern as 2220 under the rpt_2210_ prefix.
                            if (_formYear == 2000)
                            {
                                reportname = "rpt_2210_00.rpt";
                            }
                            else if (_formYear == 2001)
                            {
                                reportname = "rpt_2210_01.rpt";
                            }
                            else if (_formYear == 2002)
                            {
                                reportname = "rpt_2210_02.rpt";
                            }
                            else if (_formYear == 2003)
                            {
                                reportname = "rpt_2210_03.rpt";
                            }
                            else if (_formYear == 2004)
                            {
                                reportname = "rpt_2210_04.rpt";
                            }
                            else if (_formYear == 2005)
                            {
                                reportname = "rpt_2210_05.rpt";
                            }
                            else if (_formYear == 2006)
                            {
                                reportname = "rpt_2210_06.rpt";
                            }
                            else if (_formYear == 2007)
                            {
                                reportname = "rpt_2210_07.rpt";
                            }
                            else if (_formYear == 2008)
                            {
                                reportname = "rpt_2210_08.rpt";
                            }
                            else if (_formYear == 2009)
                            {
                                reportname = "rpt_2210_09.rpt";
                            }
                            else if (_formYear == 2010)
                            {
                                reportname = "rpt_2210_10.rpt";
                            }
                            else if (_formYear == 2011)
                            {
                                reportname = "rpt_2210_11.rpt";
                            }
                            else if (_formYear == 2012)
                            {
                                reportname = "rpt_2210_12.rpt";
                            }
                            else if (_formYear == 2013)
                            {
                                reportname = "rpt_2210_13.rpt";
                            }
                            else if (_formYear == 2014)
                            {
                                reportname = "rpt_2210_14.rpt";
                            }
                            else if (_formYear == 2015)
                            {
                                reportname = "rpt_2210_15.rpt";
                            }
                            else if (_formYear == 2016)
                            {
                                reportname = "rpt_2210_16.rpt";
                            }
                            else if (_formYear == 2017)
                            {
                                reportname = "rpt_2210_17.rpt";
                            }
                            else if (_formYear == 2018)
                            {
                                reportname = "rpt_2210_18.rpt";
                            }
                            else if (_formYear == 2019)
                            {
                                reportname = "rpt_2210_19.rpt";
                            }
                            else if (_formYear == 2020)
                            {
                                reportname = "rpt_2210_20.rpt";
                            }
                        }
                        else
                        { // 2210-F
                            if (_formYear == 2000)
                            {
                                reportname = "rpt_2210F_00.rpt";
                            }
                            else if (_formYear == 2001)
                            {
                                reportname = "rpt_2210F_01.rpt";
                            }
                            else if (_formYear == 2002)
                            {
                                reportname = "rpt_2210F_02.rpt";
                            }
                            else if (_formYear == 2003)
                            {
                                reportname = "rpt_2210F_03.rpt";
                            }
                            else if (_formYear == 2004)
                            {
                                reportname = "rpt_2210F_04.rpt";
                            }
                            else if (_formYear == 2005)
                            {
                                reportname = "rpt_2210F_05.rpt";
                            }
                            else if (_formYear == 2006)
                            {
                                reportname = "rpt_2210F_06.rpt";
                            }
                            else if (_formYear == 2007)
                            {
                                reportname = "rpt_2210F_07.rpt";
                            }
                            else if (_formYear == 2008)
                            {
                                reportname = "rpt_2210F_08.rpt";
                            }
                            else if (_formYear == 2009)
                            {
                                reportname = "rpt_2210F_09.rpt";
                            }
                            else if (_formYear == 2010)
                            {
                                reportname = "rpt_2210F_10.rpt";
                            }
                            else if (_formYear == 2011)
                            {
                                reportname = "rpt_2210F_11.rpt";
                            }
                            else if (_formYear == 2012)
                            {
                                reportname = "rpt_2210F_12.rpt";
                            }
                            else if (_formYear == 2013)
                            {
                                reportname = "rpt_2210F_13.rpt";
                            }
                            else if (_formYear == 2014)
                            {
                                reportname = "rpt_2210F_14.rpt";
                            }
                            else if (_formYear == 2015)
                            {
                                reportname = "rpt_2210F_15.rpt";
                            }
                            else if (_formYear == 2016)
                            {
                                reportname = "rpt_2210F_16.rpt";
                            }
                            else if (_formYear == 2017)
                            {
                                reportname = "rpt_2210F_17.rpt";
                            }
                            else if (_formYear == 2018)
                            {
                                reportname = "rpt_2210F_18.rpt";
                            }
                            else if (_formYear == 2019)
                            {
                                reportname = "rpt_2210F_19.rpt";
                            }
                            else if (_formYear == 2020)
                            {
                                reportname = "rpt_2210F_20.rpt";
                            }
                        }
                    }

                    // The form report is bound to dt1, the Rep1 table from the builder.
                    rptHeader.dtDet = dt1;
                    // The + binds tighter than ?:, so the "-F" suffix is only added to the 2210
                    // title. For 2220, farmer is always false anyway.
                    string reptitle = _penNo == 101001 ? "Form 2220" : "Form 2210" + addOn;
                    rptHeader.ReportTitle = reptitle;
                    // The chosen name is joined to the application root with a backslash.
                    rptHeader.ReportFileName = _ind.Root + "\\" + reportname.ToString();
                    rptHeader.ReportOutPanel = (Panel)_reportOption;
                    rptHeader.RunReport();
                }
                else if (row1.RepType == 2)
                {
                    // The calculation report has one file per form rather than one per year, but
                    // it is only chosen from form year 2000 on.
                    if (_penNo == 101001)
                    {
                        // This check has no upper bound, unlike the form and schedule chains. Form
                        // year 2021 still selects rpt_2220calc.rpt.
                        if (_formYear >= 2000)
                        {
                            reportname = "rpt_2220calc.rpt";
                        }
                    }
                    else if (_formYear >= 2000)
                    { // 2210
                        reportname = "rpt_2210calc.rpt";
                    }

                    // The calculation report takes the same title as the form, for example "Form
                    // 2210-F" for a farmer.
                    string reptitle = _penNo == 101001 ? "Form 2220" : "Form 2210" + addOn;

                    // The calculation report is bound to dt2, the table whose minimum dates were
                    // cleared above.
                    rptHeader.dtDet = dt2;
                    rptHeader.ReportTitle = reptitle;
                    rptHeader.ReportFileName = _ind.Root + "\\" + reportname.ToString();
                    rptHeader.ReportOutPanel = (Panel)_reportOption;
                    rptHeader.RunReport();
                }
                else if (row1.RepType == 3)
                {
                    if (_penNo == 101001)
                    {
                        // For 2220 the schedule files use the rpt_2220A_ prefix and the year's
                        // last two digits, so 2014 gives rpt_2220A_14.rpt.
                        if (_formYear == 2000)
                        {
                            reportname = "rpt_2220A_00.rpt";
                        }
                        else if (_formYear == 2001)
                        {
                            reportname = "rpt_2220A_01.rpt";
                        }
                        else if (_formYear == 2002)
                        {
                            reportname = "rpt_2220A_02.rpt";
                        }
                        else if (_formYear == 2003)
                        {
                            reportname = "rpt_2220A_03.rpt";
                        }
                        else if (_formYear == 2004)
                        {
                            reportname = "rpt_2220A_04.rpt";
                        }
                        else if (_formYear == 2005)
                        {
                            reportname = "rpt_2220A_05.rpt";
                        }
                        else if (_formYear == 2006)
                        {
                            reportname = "rpt_2220A_06.rpt";
                        }
                        else if (_formYear == 2007)
                        {
                            reportname = "rpt_2220A_07.rpt";
                        }
                        else if (_formYear == 2008)
                        {
                            reportname = "rpt_2220A_08.rpt";
                        }
                        else if (_formYear == 2009)
                        {
                            reportname = "rpt_2220A_09.rpt";
                        }
                        else if (_formYear == 2010)
                        {
                            reportname = "rpt_2220A_10.rpt";
                        }
                        else if (_formYear == 2011)
                        {
                            reportname = "rpt_2220A_11.rpt";
                        }
                        else if (_formYear == 2012)
                        {
                            reportname = "rpt_2220A_12.rpt";
                        }
                        else if (_formYear == 2013)
                        {
                            reportname = "rpt_2220A_13.rpt";
                        }
                        else if (_formYear == 2014)
                        {
                            reportname = "rpt_2220A_14.rpt";
                        }
                        else if (_formYear == 2015)
                        {
                            reportname = "rpt_2220A_15.rpt";
                        }
                        else if (_formYear == 2016)
                        {
                            reportname = "rpt_2220A_16.rpt";
                        }
                        else if (_formYear == 2017)
                        {
                            reportname = "rpt_2220A_17.rpt";
                        }
                        else if (_formYear == 2018)
                        {
                            reportname = "rpt_2220A_18.rpt";
                        }
                        else if (_formYear == 2019)
                        {
                            reportname = "rpt_2220A_19.rpt";
                        }
                        else if (_formYear == 2020)
                        {
                            reportname = "rpt_2220A_20.rpt";
                        }
                    }
                    else
                    { // 2210
                        // 2210 uses the Schedule AI files whether or not the farmer form was
                        // chosen, and the schedule title carries no "-F".
                        if (_formYear == 2000)
                        {
                            reportname = "rpt_2210AI_00.rpt";
                        }
                        else if (_formYear == 2001)
                        {
                            reportname = "rpt_2210AI_01.rpt";
                        }
                        else if (_formYear == 2002)
                        {
                            reportname = "rpt_2210AI_02.rpt";
                        }
                        else if (_formYear == 2003)
                        {
                            reportname = "rpt_2210AI_03.rpt";
                        }
                        else if (_formYear == 2004)
                        {
                            reportname = "rpt_2210AI_04.rpt";
                        }
                        else if (_formYear == 2005)
                        {
                            reportname = "rpt_2210AI_05.rpt";
                        }
                        else if (_formYear == 2006)
                        {
                            reportname = "rpt_2210AI_06.rpt";
                        }
                        else if (_formYear == 2007)
                        {
                            reportname = "rpt_2210AI_07.rpt";
                        }
                        else if (_formYear == 2008)
                        {
                            reportname = "rpt_2210AI_08.rpt";
                        }
                        else if (_formYear == 2009)
                        {
                            reportname = "rpt_2210AI_09.rpt";
                        }
                        else if (_formYear == 2010)
                        {
                            reportname = "rpt_2210AI_10.rpt";
                        }
                        else if (_formYear == 2011)
                        {
                            reportname = "rpt_2210AI_11.rpt";
                        }
                        else if (_formYear == 2012)
                        {
                            reportname = "rpt_2210AI_12.rpt";
                        }
                        else if (_formYear == 2013)
                        {
                            reportname = "rpt_2210AI_13.rpt";
                        }
                        else if (_formYear == 2014)
                        {
                            reportname = "rpt_2210AI_14.rpt";
                        }
                        else if (_formYear == 2015)
                        {
                            reportname = "rpt_2210AI_15.rpt";
                        }
                        else if (_formYear == 2016)
                        {
                            reportname = "rpt_2210AI_16.rpt";
                        }
                        else if (_formYear == 2017)
                        {
                            reportname = "rpt_2210AI_17.rpt";
                        }
                        else if (_formYear == 2018)
                        {
                            reportname = "rpt_2210AI_18.rpt";
                        }
                        else if (_formYear == 2019)
                        {
                            reportname = "rpt_2210AI_19.rpt";
                        }
                        else if (_formYear == 2020)
                        {
                            reportname = "rpt_2210AI_20.rpt";
                        }
                    }

                    string reptitle = _penNo == 101001 ? "Form 2220 - Schedule A" : "Form 2210 - Schedule AI";

                    // The schedule report is bound to dt3, the Rep2 table from the builder.
                    rptHeader.dtDet = dt3;
                    rptHeader.ReportTitle = reptitle;
                    rptHeader.ReportFileName = _ind.Root + "\\" + reportname.ToString();
                    rptHeader.ReportOutPanel = (Panel)_reportOption;
                    rptHeader.RunReport();
                }
            }

            // The shared header is disposed once, after all listed reports have run.
            rptHeader.Dispose();
        }

        public void Dispose()
        {
            // Passing true marks a call from user code rather than from the finalizer.
            Dispose(true);
            // This stops the finalizer from running for an object that was already disposed.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// There is nothing to free; the flag only makes repeated calls harmless.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // The check makes a second Dispose call do nothing. The flag is set on the first call.
            if (!disposed)
            {
                // Free unmanaged objects here.

                disposed = true;
            }
        }

        /// <summary>
        /// This runs only when Dispose was not called.
        /// </summary>
        ~PenaltyResultsControl()
        {
            // The finalizer passes false and goes through the same path, which only sets the flag.
            Dispose(false);
        }
    }
}
