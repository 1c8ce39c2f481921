/*
 * Builds one flat DataTable for an FTD designation report from the grids and controls on the FTD
 * penalty control reached through IntNetCtrls. Callers set PenNo, HdrInfo and CalcDesc, then call
 * PrepareData, which runs LoadReportTable and exposes the result through dtDet. LoadReportTable
 * creates the schema, then appends a header row, numbered liability rows, numbered credit rows and
 * per-credit designation rows, each prefilled by SetRowDefaults with the same header values. A
 * final pass folds consecutive shortfall makeup rows of one credit into a single row and drops the
 * rows it merged.
 */
using System;
using System.Data;

namespace InterestNet
{
    /// <summary>
    /// The section column tells rows apart: 0 is the header row, 1 a liability, 2 a credit, 3 a
    /// designation, and 99 marks a merged row that is deleted before the table is returned.
    /// </summary>
    internal class prep_ftdDesgRpt : IDisposable
    {
        private bool disposed;

        /// <summary>
        /// Rebuilt by CreateRptTable on each LoadReportTable call and read by callers through
        /// dtDet.
        /// </summary>
        private DataTable _rptDet;

        /// <summary>
        /// Supplies the liability, credit and designation grids plus the depositor status,
        /// electronic deposit and date controls read for every row.
        /// </summary>
        private IntNetCtrls _IC;

        /// <summary>
        /// Taken from the singleton in the constructor; used only to look up transaction code
        /// descriptions.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;

        private int _penNo;

        private TypedDataSets.AnalyzeReportsData.HdrRow _hdrInfo;

        private string _calcDesc;

        private TypedDataSets.PenaltyCompOut _dsPenCompOut;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag; the report table is not disposed here, so a table already taken from
        /// dtDet stays usable.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~prep_ftdDesgRpt()
        {
            Dispose(false);
        }

        public int PenNo
        {
            get
            {
                return _penNo;
            }
            set
            {
                _penNo = value;
            }
        }

        public TypedDataSets.AnalyzeReportsData.HdrRow HdrInfo
        {
            get
            {
                return _hdrInfo;
            }
            set
            {
                _hdrInfo = value;
            }
        }

        public string CalcDesc
        {
            get
            {
                return _calcDesc;
            }
            set
            {
                _calcDesc = value;
            }
        }

        public TypedDataSets.PenaltyCompOut dsPenCompOut
        {
            get
            {
                return _dsPenCompOut;
            }
            set
            {
                _dsPenCompOut = value;
            }
        }

        public DataTable dtDet
        {
            get
            {
                return _rptDet;
            }
        }

        public prep_ftdDesgRpt(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        /// <summary>
        /// PenNo, HdrInfo and CalcDesc must be set first, because SetRowDefaults reads them for
        /// every row and a null HdrInfo would throw.
        /// </summary>
        public bool PrepareData()
        {
            _rptDet = LoadReportTable();
            if (_rptDet == null)
            {
                return false;
            }
            return true;
        }

        private DataTable LoadReportTable()
        {
            CreateRptTable();
            // Taken once so every row shows the same time, in the culture's general short date and
            // time format.
            string timeStamp = DateTime.Now.ToString("g");

            DataRow headerRow = SetRowDefaults(timeStamp);
            _rptDet.Rows.Add(headerRow);

            // Liabilities, numbered in due date order
            DataTable liabilities = new DataTable();
            liabilities.Columns.Add("nliabno", Type.GetType("System.Int32"));
            liabilities.Columns.Add("dperend", Type.GetType("System.DateTime"));
            liabilities.Columns.Add("ddue", Type.GetType("System.DateTime"));
            liabilities.Columns.Add("namt", Type.GetType("System.Double"));

            // An empty filter keeps every current row, and the sort makes the liability numbers
            // follow due date order, e.g. due dates of 15 March, 15 January and 15 February get
            // numbers 3, 1 and 2.
            DataRow[] liabRows = _IC.FTDPenaltyGeneralCtrl.dtROFTGrid.Select("", "DueDate", DataViewRowState.CurrentRows);
            int liabNo = 1;
            foreach (DataRow gridRow in liabRows)
            {
                DataRow liabRow = liabilities.NewRow();
                liabRow["nliabno"] = liabNo++;
                liabRow["dperend"] = gridRow["PerEnd"];
                liabRow["ddue"] = gridRow["DueDate"];
                liabRow["namt"] = gridRow["LiabAmt"];
                liabilities.Rows.Add(liabRow);
            }

            foreach (DataRow liab in liabilities.Rows)
            {
                DataRow detRow = SetRowDefaults(timeStamp);
                detRow["section"] = 1;
                detRow["cliabno"] = liab["nliabno"].ToString();
                detRow["dliabend"] = liab["dperend"];
                detRow["dliabdue"] = liab["ddue"];
                detRow["ntotliab"] = liab["namt"];
                _rptDet.Rows.Add(detRow);
            }

            // Credits
            DataTable credits = new DataTable();
            credits.Columns.Add("ncredno", Type.GetType("System.Int32"));
            credits.Columns.Add("crrectran", Type.GetType("System.Int32"));
            credits.Columns.Add("crtc", Type.GetType("System.Int32"));
            credits.Columns.Add("crtcdesc", Type.GetType("System.String"));
            credits.Columns.Add("crdate", Type.GetType("System.DateTime"));
            credits.Columns.Add("croverdt", Type.GetType("System.DateTime"));
            credits.Columns.Add("cramt", Type.GetType("System.Double"));

            int credNo = 1;
            // Credits are numbered in grid order starting at 1, so ncredno is never 0; the merge
            // pass below relies on this and uses 0 to mean that no designation row has been seen
            // yet.
            foreach (DataRow creditGridRow in _IC.FTDPenaltyGeneralCtrl.dtCreditsGrid.Rows)
            {
                DataRow creditRow = credits.NewRow();
                creditRow["ncredno"] = credNo++;
                creditRow["crrectran"] = creditGridRow["TxnNo"];
                creditRow["crtc"] = creditGridRow["TranCode"];
                // The unboxing cast needs the grid's TranCode to hold an Int32; a code missing
                // from the static table gets a fixed placeholder description instead of failing.
                TypedDataSets.StaticINData.TranCodeRow tranCode = _ind.StaticINData.TranCode.FindByTranCD((int)creditGridRow["TranCode"]);
                if (tranCode != null)
                {
                    creditRow["crtcdesc"] = tranCode.sDesc;
                }
                else
                {
                    creditRow["crtcdesc"] = "Unknown Transaction Code";
                }
                creditRow["crdate"] = creditGridRow["TxnDate"];
                creditRow["croverdt"] = creditGridRow["OverrideDate"];
                creditRow["cramt"] = creditGridRow["TxnAmt"];
                credits.Rows.Add(creditRow);
            }

            foreach (DataRow credit in credits.Rows)
            {
                DataRow detRow = SetRowDefaults(timeStamp);
                detRow["section"] = 2;
                detRow["ncredno"] = credit["ncredno"];
                detRow["crrectran"] = credit["crrectran"];
                detRow["crtc"] = credit["crtc"];
                detRow["crtcdesc"] = credit["crtcdesc"];
                detRow["crdate"] = credit["crdate"];
                detRow["croverdt"] = credit["croverdt"];
                detRow["cramt"] = credit["cramt"];
                _rptDet.Rows.Add(detRow);
            }

            // Designations of each credit against the liabilities
            foreach (DataRow credit in credits.Rows)
            {
                // Only rows with HardAMT = 1 for this credit's transaction number are kept.
                // Sorting by due date and then ShortInd descending puts shortfall rows ahead of
                // regular rows that share a due date.
                DataRow[] desgRows = _IC.FTDPenaltyGeneralCtrl.dtFTDDesg.Select("HardAMT = 1 AND CreditTxnNo = " + credit["crrectran"].ToString(), "LiabDueDT, ShortInd DESC", DataViewRowState.CurrentRows);
                foreach (DataRow desg in desgRows)
                {
                    DataRow desgRow = SetRowDefaults(timeStamp);
                    desgRow["section"] = 3;
                    desgRow["ncredno"] = credit["ncredno"];
                    // The override date is shown when it is set and later than DateTime.MinValue;
                    // otherwise the credit's own date is used.
                    desgRow["crdate"] = credit["croverdt"] != DBNull.Value && Convert.ToDateTime(credit["croverdt"]) > DateTime.MinValue ? credit["croverdt"] : credit["crdate"];
                    desgRow["cramt"] = credit["cramt"];
                    desgRow["sfind"] = desg["ShortInd"];
                    desgRow["dliabdue"] = DataUtil.IntDateToDateTime((int)desg["LiabDueDT"]);
                    desgRow["dliabend"] = DataUtil.IntDateToDateTime((int)desg["LiabPerEndDT"]);
                    desgRow["ndesgamt"] = desg["Amount"];
                    if ((int)desg["ShortInd"] != 0)
                    {
                        desgRow["cliabno"] = "Shortfall Makeup";
                    }
                    else
                    {
                        // A regular designation is tied to its liability by matching both period
                        // end and due date. If nothing matches, cliabno stays blank and ntotliab
                        // stays 0 from SetRowDefaults; if several match, the first one is used.
                        DataRow[] matchRows = liabilities.Select(string.Concat(new object[] { "dperend = '", Convert.ToDateTime(desgRow["dliabend"]), "' AND ddue = '", Convert.ToDateTime(desgRow["dliabdue"]), "'" }));
                        if (matchRows.Length > 0)
                        {
                            desgRow["cliabno"] = matchRows[0]["nliabno"].ToString();
                            desgRow["ntotliab"] = matchRows[0]["namt"];
                        }
                    }
                    _rptDet.Rows.Add(desgRow);
                }
            }
            // Committing here makes every row Unchanged, so the later Delete calls only mark rows
            // as Deleted rather than removing them from the collection while the foreach below is
            // walking it.
            _rptDet.AcceptChanges();

            // Merge consecutive shortfall makeup amounts of the same credit into one line
            int prevCredNo = 0;
            int prevShortInd = 0;
            // Example: credit 2 has three consecutive shortfall rows of 100, 50 and 25. The first
            // row sets the tracked pair, the second adds 50 to make 150 and is marked 99, and the
            // third skips the row marked 99 and adds 25 to make 175. Regular rows with sfind 0 are
            // never merged.
            for (int i = 0; i < _rptDet.Rows.Count; i++)
            {
                if (Convert.ToInt32(_rptDet.Rows[i]["section"]) == 3)
                {
                    if (prevCredNo == 0)
                    {
                        prevCredNo = (int)_rptDet.Rows[i]["ncredno"];
                        prevShortInd = (int)_rptDet.Rows[i]["sfind"];
                    }
                    else if ((int)_rptDet.Rows[i]["ncredno"] != prevCredNo || (int)_rptDet.Rows[i]["sfind"] != prevShortInd)
                    {
                        prevCredNo = (int)_rptDet.Rows[i]["ncredno"];
                        prevShortInd = (int)_rptDet.Rows[i]["sfind"];
                    }
                    else if ((int)_rptDet.Rows[i]["sfind"] != 0)
                    {
                        // Walking back past rows already marked 99 reaches the first row of the
                        // current run, since that run's rows sit next to each other.
                        for (int j = i - 1; j >= 0; j--)
                        {
                            if ((int)_rptDet.Rows[j]["section"] != 99)
                            {
                                _rptDet.Rows[j]["ndesgamt"] = (double)_rptDet.Rows[j]["ndesgamt"] + (double)_rptDet.Rows[i]["ndesgamt"];
                                _rptDet.Rows[i]["section"] = 99;
                                break;
                            }
                        }
                    }
                }
            }

            liabilities.Dispose();
            credits.Dispose();

            // Rows marked 99 become Deleted here, and the AcceptChanges that follows removes them
            // from the table.
            foreach (DataRow row in _rptDet.Rows)
            {
                if ((int)row["section"] == 99)
                {
                    row.Delete();
                }
            }
            _rptDet.AcceptChanges();

            if (_rptDet.Rows.Count == 0)
            {
                return null;
            }
            _rptDet.TableName = "1";
            return _rptDet;
        }

        /// <summary>
        /// Must run after CreateRptTable, since it builds the row from _rptDet. Every row repeats
        /// the header and footer fields, and DateTime.MinValue, 0 and empty strings fill the fields
        /// a section does not use.
        /// </summary>
        private DataRow SetRowDefaults(string timeStamp)
        {
            DataRow row = _rptDet.NewRow();
            row["pencode"] = _penNo;
            row["section"] = 0;
            row["ctitle1"] = _hdrInfo["Hdr1"].ToString();
            row["ctitle2"] = _hdrInfo["Hdr2"].ToString();
            row["calcdesc"] = _calcDesc;
            // A DepositorStatus of 1 shows as semi-weekly; any other value shows as monthly.
            row["cdeptype"] = _IC.FTDPenaltyGeneralCtrl.DepositorStatus == 1 ? "Semi-Weekly" : "Monthly";
            row["celecdep"] = _IC.FTDPenaltyGeneralCtrl.chkElecDep.Checked ? "Yes" : "No";
            row["dretdue"] = _IC.FTDPenaltyGeneralCtrl.ddbReturnDueDate.DateTime;
            row["dcompthru"] = _IC.FTDPenaltyGeneralCtrl.ddbRunTo.DateTime;
            row["cliabno"] = "";
            row["dliabend"] = DateTime.MinValue;
            row["dliabdue"] = DateTime.MinValue;
            row["ntotliab"] = 0;
            row["ncredno"] = 0;
            row["crrectran"] = 0;
            row["crtc"] = 0;
            row["crtcdesc"] = "";
            row["crdate"] = DateTime.MinValue;
            row["croverdt"] = DateTime.MinValue;
            row["cramt"] = 0;
            row["sfind"] = 0;
            row["ndesgamt"] = 0;
            row["timestamp"] = timeStamp;
            row["crelease"] = _hdrInfo["ProdVer"].ToString();
            row["copyrightfooter"] = _hdrInfo["Foot3"].ToString();
            return row;
        }

        /// <summary>
        /// The column names and types set here are the ones that SetRowDefaults and LoadReportTable
        /// write to by name.
        /// </summary>
        private void CreateRptTable()
        {
            _rptDet = new DataTable();
            _rptDet.Columns.Add("pencode", Type.GetType("System.Int32"));
            _rptDet.Columns.Add("section", Type.GetType("System.Int32"));
            _rptDet.Columns.Add("ctitle1", Type.GetType("System.String"));
            _rptDet.Columns.Add("ctitle2", Type.GetType("System.String"));
            _rptDet.Columns.Add("calcdesc", Type.GetType("System.String"));
            _rptDet.Columns.Add("cdeptype", Type.GetType("System.String"));
            _rptDet.Columns.Add("celecdep", Type.GetType("System.String"));
            _rptDet.Columns.Add("dretdue", Type.GetType("System.DateTime"));
            _rptDet.Columns.Add("dcompthru", Type.GetType("System.DateTime"));
            _rptDet.Columns.Add("cliabno", Type.GetType("System.String"));
            _rptDet.Columns.Add("dliabend", Type.GetType("System.DateTime"));
            _rptDet.Columns.Add("dliabdue", Type.GetType("System.DateTime"));
            _rptDet.Columns.Add("ntotliab", Type.GetType("System.Double"));
            _rptDet.Columns.Add("ncredno", Type.GetType("System.Int32"));
            _rptDet.Columns.Add("crrectran", Type.GetType("System.Int32"));
            _rptDet.Columns.Add("crtc", Type.GetType("System.Int32"));
            _rptDet.Columns.Add("crtcdesc", Type.GetType("System.String"));
            _rptDet.Columns.Add("crdate", Type.GetType("System.DateTime"));
            _rptDet.Columns.Add("croverdt", Type.GetType("System.DateTime"));
            _rptDet.Columns.Add("cramt", Type.GetType("System.Double"));
            _rptDet.Columns.Add("sfind", Type.GetType("System.Int32"));
            _rptDet.Columns.Add("ndesgamt", Type.GetType("System.Double"));
            _rptDet.Columns.Add("timestamp", Type.GetType("System.String"));
            _rptDet.Columns.Add("crelease", Type.GetType("System.String"));
            _rptDet.Columns.Add("copyrightfooter", Type.GetType("System.String"));
            _rptDet.AcceptChanges();
        }
    }
}
