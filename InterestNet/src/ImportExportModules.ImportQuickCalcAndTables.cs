/*
 * Copies the quick-calc header and detail rows for one imported module number into the live
 * quick-calc dataset under a new module number, and cuts delimited tables out of a text buffer.
 * Each row passes through a one-row scratch table on tmp so its key can be changed and its state
 * reset before import. The two table readers resume from the offset and offsetb48 fields, so
 * repeated calls walk forward through the same string.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using processINF;
using InterestNet;
using ReportingUtils;
using TypedDataSets;


namespace InterestNet
{
    public sealed partial class ImportExportModules : IDisposable
    {

        private void ImportQuickCalc(int impModNo, int newModNo, FileDataAndID tmp)
        {

            //  QUICK CALC
            if ((_fileData.QuickCalc != null))
            {
                // Creates the target dataset on first use so the imports below have a table to
                // receive rows.
                if ((_IC.DMIQuickCalc == null))
                {
                    _IC.DMIQuickCalc = new dsQuickCalc();
                }

                tmp.QuickCalc = new dsQuickCalc();
                foreach (DataRow dbr in _fileData.QuickCalc.QuickCalcsHdr.Select("ModNo=" + impModNo))
                {
                    var csr = (dsQuickCalc.QuickCalcsHdrRow)dbr;

                    // Deleting the previous row and accepting changes empties the scratch table,
                    // so the key lookups below find only the row just imported.
                    if (tmp.QuickCalc.QuickCalcsHdr.Count() > 0)
                        tmp.QuickCalc.QuickCalcsHdr[0].Delete();
                    tmp.QuickCalc.QuickCalcsHdr.AcceptChanges();
                    tmp.QuickCalc.QuickCalcsHdr.ImportRow(csr);
                    // Rekeys the copy to newModNo, leaving the source row in _fileData unchanged.
                    tmp.QuickCalc.QuickCalcsHdr.FindByModNoQCNo(csr.ModNo, csr.QCNo).ModNo = newModNo;
                    var tmp4 = tmp.QuickCalc.QuickCalcsHdr.FindByModNoQCNo(newModNo, csr.QCNo);
                    tmp4.AcceptChanges();
                    // AcceptChanges first puts the row in the Unchanged state that SetAdded
                    // requires, so the row reaches DMIQuickCalc marked as a new insert.
                    tmp4.SetAdded();
                    _IC.DMIQuickCalc.QuickCalcsHdr.ImportRow(tmp4);
                }
                // Detail rows follow the same pattern, keyed by QCNo and TxnNo.
                foreach (DataRow dbr in _fileData.QuickCalc.QuickCalcsDet.Select("ModNo=" + impModNo))
                {
                    var csr = (dsQuickCalc.QuickCalcsDetRow)dbr;

                    if (tmp.QuickCalc.QuickCalcsDet.Count() > 0)
                        tmp.QuickCalc.QuickCalcsDet[0].Delete();
                    tmp.QuickCalc.QuickCalcsDet.AcceptChanges();
                    tmp.QuickCalc.QuickCalcsDet.ImportRow(csr);
                    tmp.QuickCalc.QuickCalcsDet.FindByModNoQCNoTxnNo(csr.ModNo, csr.QCNo, csr.TxnNo).ModNo = newModNo;
                    var tmp4 = tmp.QuickCalc.QuickCalcsDet.FindByModNoQCNoTxnNo(newModNo, csr.QCNo, csr.TxnNo);
                    tmp4.AcceptChanges();
                    tmp4.SetAdded();
                    _IC.DMIQuickCalc.QuickCalcsDet.ImportRow(tmp4);
                }

            }
        }
        /// <summary>
        /// Example: "xx&lt;A&gt;abc&lt;/A&gt;" with "&lt;A&gt;" and "&lt;/A&gt;" from offset 0
        /// gives end1 5 and end2 3, returning "abc" and leaving offset at 8. A missing start marker
        /// returns "" and moves offset to the end.
        /// </summary>
        private string GetTable(string inStr, string startSeq, string endSeq)
        {
            int end1 = inStr.Length;
            int end2 = 0;
            // Find the start and end of the first table
            for (int i = offset; i < inStr.Length - startSeq.Length; i++)
            {
                if (inStr.Substring(i, startSeq.Length) == startSeq)
                {
                    end1 = i + startSeq.Length;
                    break;
                }
            }
            for (var i = end1; i < inStr.Length - (endSeq.Length - 1); i++)
            {
                if (inStr.Substring(i, endSeq.Length) == endSeq)
                {
                    end2 = i - end1;
                    break;
                }
            }

            offset = end1 + end2;
            return inStr.Substring(end1, end2);
        }
        /// <summary>
        /// Uses one marker on both sides and excludes the character before the closing marker:
        /// "#ab\n#" with "#" returns "ab" and sets offsetb48 to 3.
        /// </summary>
        private string GetTableB48(string inStr, string startSeq)
        {
            int end1 = inStr.Length;
            int end2 = 0;
            // Find the start and end of the first table
            for (int i = offsetb48; i < inStr.Length - (startSeq.Length - 1); i++)
            {
                if (inStr.Substring(i, startSeq.Length) == startSeq)
                {
                    end1 = i + startSeq.Length;
                    break;
                }
            }
            for (var i = end1; i < inStr.Length - (startSeq.Length - 1); i++)
            {
                if (inStr.Substring(i, startSeq.Length) == startSeq)
                {
                    end2 = i - end1 - 1;
                    break;
                }
            }
            offsetb48 = end1 + end2;
            return inStr.Substring(end1, end2);
        }
    }
}
