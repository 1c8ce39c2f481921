/*
 * Builds the detail table for a report of moves. It joins move rows from the run output with
 * module rows and with static lookup tables for module status, transaction code and tax type, then
 * turns the projected rows into a DataTable. A caller constructs it with the controls object, may
 * set ConsolidateOn, calls PrepartData, and then reads dtDet and ConsolidationError. With
 * ConsolidateOn set, Moves10 is the source and the SumTest rows are checked for a failing result.
 * Otherwise Moves9 is used and a consolidated column is added.
 */
using System;
using System.Linq;
using System.Data;
using RunCompsOut = TypedDataSets.RunCompsOut;
using StaticINData = TypedDataSets.StaticINData;
using QUAMERAModule = TypedDataSets.dsModule;
using QUAMERACustomMessageBox;

using InterestNetSingleton;

namespace InterestNet {
    public class PrepMoves : IDisposable {
        private bool disposed = false;

        private DataTable _rptDet;

        private IntNetAppObj _ind;
        private IntNetCtrls _IC;
        private bool _consolidateOn = false;
        private bool _consolidateError = false;
        
        public PrepMoves (IntNetCtrls IC) {
            _ind = IntNetAppObj.Instance;
            _IC = IC;
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only sets the disposed flag; nothing else is released, and a repeat call does nothing.
        /// </summary>
        private void Dispose(bool disposing) {
            if (!disposed) {
                disposed = true;
            }
        }
        ~PrepMoves() {
            Dispose(false);
        }

        public bool ConsolidateOn {
            get { return _consolidateOn; }
            set { _consolidateOn = value; }
        }

        public DataTable dtDet {
            get { return _rptDet; }
        }

        /// <summary>
        /// Becomes true only in the ConsolidateOn path. Nothing resets it, so once set it stays
        /// true for later PrepartData calls on the same instance.
        /// </summary>
        public bool ConsolidationError {
            get { return _consolidateError; }
        }

        /// <summary>
        /// A false result means no joined rows were found. In that case dtDet is null, so callers
        /// should check the return value before reading it.
        /// </summary>
        public bool PrepartData() {
            _rptDet = LoadReportTable();
            if (_rptDet == null) {
                return false;
            }

            return true;
        }
        private DataTable LoadReportTable() {
            DataTable dtblRpt = new DataTable();

            // Move types 5 and 10 are treated as offsets: their date comes from AdjDT, checkordate
            // is 1 and type is "Offset  " with two trailing spaces. Every other move type is an
            // equalization dated from BlkDT, with checkordate 2.
            int[] movetypechk = new int[] { 5, 10 };

            if (_consolidateOn) {
                foreach (RunCompsOut.SumTestRow strow in _IC.RunCompsOut.SumTest) {
                    // The comparison is exact and case sensitive, and the loop stops at the first
                    // row that fails. The flag only records the failure; the query below still
                    // runs.
                    if (strow.PassFail != "pass" && strow.PassFail != "xcon") {
                        _consolidateError = true;
                        break;
                    }
                }

                RunCompsOut.Moves10DataTable mvDT = _IC.RunCompsOut.Moves10;
                // The joins are inner joins written as cross products with where filters. A move
                // whose module, status, transaction code or tax type has no match is dropped, and
                // a duplicated lookup key repeats the report row. For example, TaxMonth 3 becomes
                // "03", followed by a slash and the year. When a module's TxnSOL is 1, the
                // application-wide TxnSOLDesc replaces the status description.
                var res = (from RunCompsOut.Moves10Row mvrow in mvDT
                           from QUAMERAModule.ModuleRow mdrow in _IC.DMIModule.Module
                           where mvrow.ModNo == mdrow.ModNo
                           from StaticINData.ModStatusRow msrow in _ind.StaticINData.ModStatus
                           where mdrow.ModStatus == msrow.ModStat
                           from StaticINData.TranCodeRow tcrow in _ind.StaticINData.TranCode
                           where mvrow.TranCD == tcrow.TranCD
                           from StaticINData.TaxTypeRow ttrow in _ind.StaticINData.TaxType
                           where mdrow.TaxType == ttrow.TaxType
                           select new {
                               intadj = 1,
                               date = DataUtil.IntDateToDateTime(Enumerable.Contains(movetypechk, mvrow.MoveType) ? mvrow.AdjDT : mvrow.BlkDT),
                               ckid = mvrow.MoveID,
                               checkordate = Enumerable.Contains(movetypechk, mvrow.MoveType) ? 1 : 2,
                               type = Enumerable.Contains(movetypechk, mvrow.MoveType) ? "Offset  " : "Equalization",
                               debit_credit = tcrow.DBCR == 1 ? "Debit" : "Credit",
                               taxpayerid = DataUtil.MaskTin(mdrow.IDNo),
                               taxperiod = mdrow.TaxMonth.ToString().PadLeft(2, '0') + "/" + mdrow.TaxYear.ToString(),
                               analysis = ttrow.sDesc + (mdrow.ModDesc.Length > 0 ? " - " + mdrow.ModDesc : ""),
                               moveidetif = tcrow.sDesc,
                               amount = mvrow.Amount,
                               adj_date = DataUtil.IntDateToDateTime(mvrow.AdjDT),
                               equalstart = DataUtil.IntDateToDateTime(mvrow.BlkDT),
                               status = mdrow.TxnSOL == 1 ? _ind.TxnSOLDesc : msrow.StatDesc,
                               tran_code = mvrow.TranCD
                           }
                            );

                // The column names come from the anonymous type's property names. The loop further
                // down reads "adj_date", "equalstart" and "date" by those names, so renaming a
                // property breaks it.
                using (LinqHelper q = new LinqHelper()) {
                    dtblRpt = q.LINQToDataTable(res);
                }
            } else {
                RunCompsOut.Moves9DataTable mvDT = _IC.RunCompsOut.Moves9;
                // Uses the same joins and columns as the Moves10 query, plus a consolidated column
                // taken from ConsTag, placed just before tran_code.
                var res = (from RunCompsOut.Moves9Row mvrow in mvDT
                           from QUAMERAModule.ModuleRow mdrow in _IC.DMIModule.Module
                           where mvrow.ModNo == mdrow.ModNo
                           from StaticINData.ModStatusRow msrow in _ind.StaticINData.ModStatus
                           where mdrow.ModStatus == msrow.ModStat
                           from StaticINData.TranCodeRow tcrow in _ind.StaticINData.TranCode
                           where mvrow.TranCD == tcrow.TranCD
                           from StaticINData.TaxTypeRow ttrow in _ind.StaticINData.TaxType
                           where mdrow.TaxType == ttrow.TaxType
                           select new {
                               intadj = 1,
                               date = DataUtil.IntDateToDateTime(Enumerable.Contains(movetypechk, mvrow.MoveType) ? mvrow.AdjDT : mvrow.BlkDT),
                               ckid = mvrow.MoveID,
                               checkordate = Enumerable.Contains(movetypechk, mvrow.MoveType) ? 1 : 2,
                               type = Enumerable.Contains(movetypechk, mvrow.MoveType) ? "Offset  " : "Equalization",
                               debit_credit = tcrow.DBCR == 1 ? "Debit" : "Credit",
                               taxpayerid = DataUtil.MaskTin(mdrow.IDNo),
                               taxperiod = mdrow.TaxMonth.ToString().PadLeft(2, '0') + "/" + mdrow.TaxYear.ToString(),
                               analysis = ttrow.sDesc + (mdrow.ModDesc.Length > 0 ? " - " + mdrow.ModDesc : ""),
                               moveidetif = tcrow.sDesc,
                               amount = mvrow.Amount,
                               adj_date = DataUtil.IntDateToDateTime(mvrow.AdjDT),
                               equalstart = DataUtil.IntDateToDateTime(mvrow.BlkDT),
                               status = mdrow.TxnSOL == 1 ? _ind.TxnSOLDesc : msrow.StatDesc,
                               consolidated=mvrow.ConsTag,
                               tran_code = mvrow.TranCD
                           }
                            );

                using (LinqHelper q = new LinqHelper()) {
                    dtblRpt = q.LINQToDataTable(res);
                }
            }

            // The message box is owned by the main form. Returning null here is what makes
            // PrepartData return false.
            if (dtblRpt.Rows.Count == 0) {
                QUAMERAMessageBox.Show(_IC.MainFrm, "There is no data available for the selected report.", "No Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }

            dtblRpt.TableName = "1";
            // Each of the three date columns is checked for DBNull first, because casting DBNull
            // to DateTime would throw. Any date equal to DateTime.MinValue is then stored as
            // DBNull instead.
            foreach (DataRow rw in dtblRpt.Rows) {
                if (rw["adj_date"] != System.DBNull.Value) {
                    if ((DateTime)rw["adj_date"] == System.DateTime.MinValue) {
                        rw["adj_date"] = System.DBNull.Value;
                    }
                }
                if (rw["equalstart"] != System.DBNull.Value) {
                    if ((DateTime)rw["equalstart"] == System.DateTime.MinValue) {
                        rw["equalstart"] = System.DBNull.Value;
                    }
                }
                if (rw["date"] != System.DBNull.Value) {
                    if ((DateTime)rw["date"] == System.DateTime.MinValue) {
                        rw["date"] = System.DBNull.Value;
                    }
                }
            }
            
            return dtblRpt;
        }
    }
}
