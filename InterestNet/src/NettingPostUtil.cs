/*
 * Posts netting results into the module transcript table and can later remove posted rows for a
 * given date. PostNetting fills the Moves10 and Moves9 tables from the primary output when they
 * are empty, and stops if any sum test row reads "Fail". It then picks one move table, builds a
 * ModNo-keyed lookup of module details, and flags which moves are cross-referenced. Each move
 * becomes a new transcript row, and cross-referenced pairs are linked to each other in both
 * directions. Both public methods save through vdbDataLayer only when the module DataSet has
 * pending changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using DataVdb;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    public sealed class NettingPostUtil : IDisposable
    {
        bool disposed;

        /// <summary>
        /// Shared application object; here only its StaticINData.TaxType table is read, to join tax
        /// type descriptions onto modules.
        /// </summary>
        InterestNetSingleton.IntNetAppObj _ind;
        IntNetCtrls _IC;

        /// <summary>
        /// Rebuilt on every PostNetting call from either Moves9 or Moves10, so rows from an earlier
        /// post never carry over.
        /// </summary>
        RunCompsOut.Moves10DataTable _move10;
        RunCompsOut.SumTestDataTable _sumTest;

        /// <summary>
        /// Only stores the controls object; no data is read until PostNetting runs.
        /// </summary>
        public NettingPostUtil(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        /// <summary>
        /// Returns 0 on success, -1 when a sum test row fails, or the nonzero code from table
        /// conversion or saving; saveDate becomes TxnDT on every new transcript row.
        /// </summary>
        public int PostNetting(int saveDate)
        {
            Int32 rtn = 0;

            // Converts only when the table is empty, so rows already loaded are reused; a nonzero
            // code returns before any transcript row is created.
            if (_IC.RunCompsOut.Moves10.Rows.Count == 0)
            {
                using (ComputationCSharpToC cvt = new ComputationCSharpToC())
                {
                    rtn = cvt.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "Moves10Out");
                    if (rtn != 0) return rtn;
                }
            }

            if (_IC.RunCompsOut.Moves9.Rows.Count == 0)
            {
                using (ComputationCSharpToC cvt = new ComputationCSharpToC())
                {
                    rtn = cvt.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "Moves9Out");
                    if (rtn != 0) return rtn;
                }
            }

            Boolean bcon = false;
            // Any "Fail" row aborts the post with -1. Any "xcon" row posts Moves9 instead of
            // Moves10.
            foreach (RunCompsPrimaryOut.SumTestOutRow sumtrow in _IC.RunCompsPrimaryOut.SumTestOut)
            {
                if (sumtrow.PassFail == "Fail")
                {
                    return -1;
                }
                else if (sumtrow.PassFail == "xcon")
                {
                    bcon = true;
                }
            }

            //The _move10 table is a union of the post files (Moves10 or Moves9):
            _move10 = new RunCompsOut.Moves10DataTable();

            if (bcon) _move10.Merge(_IC.RunCompsOut.Moves9);
            else _move10.Merge(_IC.RunCompsOut.Moves10);

            _sumTest = _IC.RunCompsOut.SumTest;

            //List of external refunds that will need transcripts entered
            var modListqry = from mvrow in _move10.Select(mvrow => new { mvrow.ModNo })
                             .Distinct() select mvrow.ModNo;

            //Create a data table of modules that need cross references created
            var x = from mrow in _IC.DMIModule.Module
                          from ttrow in _ind.StaticINData.TaxType
                          where mrow.TaxType == ttrow.TaxType
                          from mlrow in modListqry
                          where(mlrow == mrow.ModNo)
                    select new
                    {
                        mrow.ModNo,
                        mrow.IDNo,
                        mrow.TaxType,
                        mrow.TaxYear,
                        mrow.TaxMonth,
                        ttrow.sDesc,
                        mrow.ModDesc
                    };

            // The later FindByModNo calls use ModNo as this table's key, and a module is found
            // only if its TaxType matched a row in the static TaxType table.
            var xrefListqry = new AnalyzeReportsData.PostXRefsDataTable();

            using (LinqHelper qryhelper = new LinqHelper())
            {
                xrefListqry.Merge(qryhelper.LINQToDataTable(x));
            }

            //Create a list of xrefs in the post file
            var trnxList = (from mrow in _move10.Where(mrow => mrow.TranCnt == 3)
                            select new { MoveID = (int)Math.Truncate(mrow.MoveID) }).Distinct();

            // Holds truncated MoveIDs of TranCnt 3 moves, so MoveIDs 12.1 and 12.2 both count as
            // 12.
            List<int> trnxList2 = new List<int>();

            foreach (var mvrow in trnxList)
            {
                trnxList2.Add(mvrow.MoveID);
            }

            AnalyzeReportsData.PostMoves10DataTable moves10Query = new AnalyzeReportsData.PostMoves10DataTable();
            AnalyzeReportsData.NextTxnNoDataTable nextQuery = new AnalyzeReportsData.NextTxnNoDataTable();

            // Every projected row starts with Xref set to true; the loop below clears it only for
            // the matched moves.
            var postqry = from mrow in _move10
                          select new
                          {
                              mrow.MoveType,
                              mrow.TranCnt,
                              mrow.ModNo,
                              mrow.Amount,
                              mrow.AdjDT,
                              mrow.BlkDT,
                              mrow.TranType,
                              mrow.TranCD,
                              mrow.SuspCD,
                              mrow.MoveID,
                              mrow.MoveNo,
                              mrow.Cons1,
                              mrow.Cons2,
                              mrow.ConsTag,
                              mrow.BenAmt,
                              Xref = true
                          };

            using (LinqHelper ldata = new LinqHelper())
            {
                moves10Query.Merge(ldata.LINQToDataTable(postqry));
            }

            //Set the Xref flag correctly
            foreach (AnalyzeReportsData.PostMoves10Row mrow in moves10Query.Select("TranType not in (70,80)"))
            {
                // Rows with TranType 70 or 80 are excluded by the filter, so they keep XRef true
                // even when their MoveID is in the list.
                if (trnxList2.Contains((int)(Math.Truncate(mrow.MoveID))))
                {
                    mrow.XRef = false;
                }
            }

            // The XRef edits only live in this temporary table, which is never saved; accepting
            // them marks these rows as unchanged.
            moves10Query.AcceptChanges();

            int moveIDTemp = 0, xmodNoTemp = 0, xtxnNoTemp = 0;

            foreach (AnalyzeReportsData.PostMoves10Row mrow in moves10Query)
            {
                // A non-cross-referenced move gets one standalone transcript row with no Xref
                // fields filled in.
                if (!mrow.XRef)
                {
                    dsModule.TranscriptRow newtranrow;

                    //New External Receivable
                    newtranrow = _IC.DMIModule.Transcript.NewTranscriptRow();
                    newtranrow.ModNo = mrow.ModNo;
                    // Each row is added before the next NextTxnNo call, so every new row takes a
                    // fresh number; RefNo is read from the rows already in the table.
                    newtranrow.TxnNo = NextTxnNo(mrow.ModNo);
                    newtranrow.Added = 1;
                    newtranrow.TranCD = mrow.TranCD;
                    newtranrow.TxnDT = saveDate;
                    newtranrow.TxnAMT = mrow.Amount;
                    newtranrow.Excluded = 0;
                    newtranrow.AdjDT = mrow.AdjDT;
                    newtranrow.SuspDT = mrow.BlkDT;
                    newtranrow.RefNo = NextRefNo(mrow.ModNo);
                    newtranrow.TranType = mrow.TranType;
                    newtranrow.ReduceGATT = DataUtil.TranCodeFiter(mrow.TranCD).GATTWD;
                    newtranrow.SuspCD = mrow.SuspCD;
                    _IC.DMIModule.Transcript.AddTranscriptRow(newtranrow);
                }
                else //If it is an Xref record, add the corresponding external transcript
                {
                    dsModule.TranscriptRow newtranrow;
                    // Pairing depends on row order: the first row of a truncated MoveID becomes
                    // the first leg, and each following row with the same MoveID is linked to it,
                    // so the rows of a pair must come one after another.
                    if (moveIDTemp != (Int32)Math.Truncate(mrow.MoveID))
                    {
                        moveIDTemp = (Int32)Math.Truncate(mrow.MoveID);

                        //Transcript record for the External Receivable
                        newtranrow = _IC.DMIModule.Transcript.NewTranscriptRow();
                        newtranrow.ModNo = mrow.ModNo;
                        newtranrow.TxnNo = NextTxnNo(mrow.ModNo);
                        newtranrow.Added = 1;
                        newtranrow.TranCD = mrow.TranCD;
                        newtranrow.TxnDT = saveDate;
                        newtranrow.TxnAMT = mrow.Amount;
                        newtranrow.Excluded = 0;
                        newtranrow.AdjDT = mrow.AdjDT;
                        newtranrow.SuspDT = mrow.BlkDT;
                        newtranrow.RefNo = NextRefNo(mrow.ModNo);
                        newtranrow.TranType = mrow.TranType;
                        newtranrow.ReduceGATT = DataUtil.TranCodeFiter(mrow.TranCD).GATTWD;
                        newtranrow.SuspCD = mrow.SuspCD;
                        _IC.DMIModule.Transcript.AddTranscriptRow(newtranrow);

                        // Remembers the first leg's module and transaction number so the next row
                        // of the same MoveID can point back to it.
                        xmodNoTemp = mrow.ModNo;
                        xtxnNoTemp = newtranrow.TxnNo;
                    }
                    else
                    {
                        //Transcript record for the External Receivable
                        newtranrow = _IC.DMIModule.Transcript.NewTranscriptRow();
                        newtranrow.ModNo = mrow.ModNo;
                        newtranrow.TxnNo = NextTxnNo(mrow.ModNo);
                        newtranrow.Added = 1;
                        newtranrow.TranCD = mrow.TranCD;
                        newtranrow.TxnDT = saveDate;
                        newtranrow.TxnAMT = mrow.Amount;
                        newtranrow.Excluded = 0;
                        newtranrow.AdjDT = mrow.AdjDT;
                        newtranrow.SuspDT = mrow.BlkDT;
                        newtranrow.RefNo = NextRefNo(mrow.ModNo);
                        newtranrow.TranType = mrow.TranType;
                        // The new row's Xref fields describe the first leg's module, looked up by
                        // xmodNoTemp in the PostXRefs table.
                        newtranrow.XrefTaxID = xrefListqry.FindByModNo(xmodNoTemp).IDNo;
                        newtranrow.XrefYR = xrefListqry.FindByModNo(xmodNoTemp).TaxYear;
                        newtranrow.XrefMO = xrefListqry.FindByModNo(xmodNoTemp).TaxMonth;
                        newtranrow.XrefTaxType = xrefListqry.FindByModNo(xmodNoTemp).TaxType;
                        newtranrow.XrefModDesc = xrefListqry.FindByModNo(xmodNoTemp).ModDesc;
                        newtranrow.XrefTxnNo = xtxnNoTemp;
                        newtranrow.ReduceGATT = DataUtil.TranCodeFiter(mrow.TranCD).GATTWD;
                        newtranrow.SuspCD = mrow.SuspCD;
                        _IC.DMIModule.Transcript.AddTranscriptRow(newtranrow);

                        // transcript record for the Refund
                        _IC.DMIModule.Transcript.FindByModNoTxnNo(xmodNoTemp, xtxnNoTemp).XrefTaxID = xrefListqry.FindByModNo(mrow.ModNo).IDNo;
                        _IC.DMIModule.Transcript.FindByModNoTxnNo(xmodNoTemp, xtxnNoTemp).XrefYR = xrefListqry.FindByModNo(mrow.ModNo).TaxYear;
                        _IC.DMIModule.Transcript.FindByModNoTxnNo(xmodNoTemp, xtxnNoTemp).XrefMO = xrefListqry.FindByModNo(mrow.ModNo).TaxMonth;
                        _IC.DMIModule.Transcript.FindByModNoTxnNo(xmodNoTemp, xtxnNoTemp).XrefTaxType = xrefListqry.FindByModNo(mrow.ModNo).TaxType;
                        _IC.DMIModule.Transcript.FindByModNoTxnNo(xmodNoTemp, xtxnNoTemp).XrefModDesc = xrefListqry.FindByModNo(mrow.ModNo).ModDesc;
                        // This completes a two-way link. Example: if the first leg is module 5 txn
                        // 7 and the second is module 9 txn 3, row (9,3) points to module 5 txn 7,
                        // and row (5,7) now points to module 9 txn 3.
                        _IC.DMIModule.Transcript.FindByModNoTxnNo(xmodNoTemp, xtxnNoTemp).XrefTxnNo = newtranrow.TxnNo;


                    }
                }
            }

            // Saves only when something changed; a failed save shows an error box and returns the
            // save code.
            if (_IC.DMIModule.GetChanges() != null)
            {
                DataSet moduleData = _IC.DMIModule;
                DataSet generalData = _IC.DMIGeneral;
                rtn = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref moduleData, ref generalData);
                if (rtn != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error updating Transcript Data.", "Saving Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return rtn;
                }
            }

            return rtn;

        }

        /// <summary>
        /// Returns the lowest free TxnNo from 1 upward, not one past the highest; with TxnNos 1, 2
        /// and 4 present it returns 3, and if every number below the loop limit is taken it returns
        /// 0.
        /// </summary>
        private int NextTxnNo(Int32 ModNo)
        {
            Int32 txnno = 0;

            // find the last TxnNo
            for (Int32 counter = 1; counter < 99999999; counter++)
            {
                dsModule.TranscriptRow tranrow = _IC.DMIModule.Transcript.FindByModNoTxnNo(ModNo, counter);
                if (tranrow == null)
                {
                    txnno = counter;
                    break;
                }
            }

            return txnno;
        }

        private Int32 NextRefNo(Int32 ModNo)
        {
            // The RefNo descending sort puts the module's highest RefNo first; the module needs at
            // least one transcript row, or indexing [0] throws.
            Int32 refno = (Int32)_IC.DMIModule.Transcript.Select("ModNo=" + ModNo.ToString(), "RefNo desc")[0]["RefNo"];
            // Above 50000 the step is 1, with a cap at 99999 (99999 becomes 100000, then goes back
            // to 99999); otherwise the step is 10, so 120 becomes 130.
            if (refno > 50000)
            {
                refno++;
                if (refno > 99999) refno = 99999;
            }
            else
            {
                refno += 10;
            }

            return refno;
        }

        public int RemovePostedNetting(DateTime removeDate)
        {
            // Packs the date as year*10000 + month*100 + day, the integer form that TxnDT is
            // compared against below.
            Int32 iRemoveDate = removeDate.Year * 10000 + removeDate.Month * 100 + removeDate.Day;

            // Select returns an array copy, so calling Delete inside the loop does not disturb the
            // enumeration; only rows in this TranCD range whose TxnDT matches are removed.
            foreach (DataRow dr in _IC.DMIModule.Transcript.Select("TranCD >= 1500 and TranCD <= 1705"))
            {
                dsModule.TranscriptRow tr = (dsModule.TranscriptRow)dr;
                if (tr.TxnDT == iRemoveDate) tr.Delete();
            }

            if (_IC.DMIModule.GetChanges() != null)
            {
                DataSet moduleData = _IC.DMIModule;
                DataSet generalData = _IC.DMIGeneral;
                int rtn = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref moduleData, ref generalData);
                if (rtn != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error updating Transcript Data.", "Saving Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return rtn;
                }
            }

            // Returns 0 when nothing matched and nothing needed saving.
            return 0;

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the disposed flag; the class holds no resources for it to release.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
            return;
        }

        ~NettingPostUtil()
        {
            Dispose(false);
            return;
        }


    }
}
