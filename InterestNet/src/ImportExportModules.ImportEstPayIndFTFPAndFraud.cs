/*
 * Copies one module's penalty records from an opened file's data (_fileData) into the shared
 * in-memory datasets on _IC, renumbering them from impModNo to newModNo. There is one method for
 * each dataset group (EstPayInd, PenFTFP, PenFraud), and each works table by table in the same
 * way. A source row is copied into a one-row scratch table held on tmp, its ModNo is changed
 * there, it is marked as a new row, and it is then imported into the matching _IC table. The
 * source rows in _fileData are never changed. Rows pile up in the _IC datasets across calls, while
 * tmp only holds the last row copied for each table.
 */
using System;
using System.Data;
using System.Linq;

namespace InterestNet
{
    public sealed partial class ImportExportModules : IDisposable
    {
        /// <summary>
        /// Moves every EstPayInd row whose ModNo equals impModNo into _IC.DMIPenEstPayInd under
        /// newModNo, for each of the seven tables in turn. For example, with impModNo 3 and
        /// newModNo 7, a source PenEstIndCalc row keyed (3, 2) ends up in _IC keyed (7, 2) with
        /// RowState Added.
        /// </summary>
        private void ImportEstPayInd(int impModNo, int newModNo, FileDataAndID tmp)
        {
            // A null group means the file carries no EstPayInd data, so neither tmp nor _IC is
            // touched.
            if (_fileData.EstPayInd != null)
            {
                // The target dataset is created only when it is missing, so rows imported earlier
                // for other modules are kept and new ones are appended.
                if (_IC.DMIPenEstPayInd == null) { _IC.DMIPenEstPayInd = new TypedDataSets.dsPenEstPayInd(); }

                // Each call replaces tmp.EstPayInd with an empty scratch dataset, so scratch rows
                // never carry over from an earlier import.
                tmp.EstPayInd = new TypedDataSets.dsPenEstPayInd();

                // The filter is built from the integer, so it reads like "ModNo=3". Select returns
                // an empty array when no row matches, and then the loop does nothing.
                foreach (DataRow mRow in _fileData.EstPayInd.PenEstIndCalc.Select("ModNo=" + impModNo))
                {
                    // The typed cast is only used to read the key values of the source row. Those
                    // values still hold the old ModNo and are used to find the scratch copy.
                    var r = (TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow)mRow;

                    // Clear records if import is twice
                    if (tmp.EstPayInd.PenEstIndCalc.Count() > 0) { tmp.EstPayInd.PenEstIndCalc[0].Delete(); }
                    // Delete removes an Added row at once but only marks rows in other states;
                    // AcceptChanges drops any marked row, so the scratch table is empty before the
                    // next copy and the Find calls below can only hit this row.
                    tmp.EstPayInd.PenEstIndCalc.AcceptChanges();
                    // ImportRow copies the values and RowState into the scratch table, so the
                    // ModNo change below never reaches _fileData.
                    tmp.EstPayInd.PenEstIndCalc.ImportRow(mRow);
                    // The key column is changed through the indexer on the copy found under the
                    // old key, e.g. (3, 2) becomes (7, 2).
                    tmp.EstPayInd.PenEstIndCalc.FindByModNoPenNo(r.ModNo, r.PenNo)["ModNo"] = newModNo;
                    // Add rows
                    var newRow = tmp.EstPayInd.PenEstIndCalc.FindByModNoPenNo(newModNo, r.PenNo);
                    // SetAdded throws unless the row is Unchanged, so the edit is committed first.
                    // This also makes the row's original values equal its new values.
                    newRow.AcceptChanges();
                    // Marking the row Added makes the copy look like a new insert rather than an
                    // edit of an existing row.
                    newRow.SetAdded();
                    // ImportRow keeps the Added state, so the renumbered row arrives in the shared
                    // table as new.
                    _IC.DMIPenEstPayInd.PenEstIndCalc.ImportRow(newRow);
                }

                // The same copy-renumber-mark sequence as above, with payment rows keyed by ModNo
                // and TxnNo.
                foreach (DataRow mRow in _fileData.EstPayInd.PenEstIndPayments.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow)mRow;


                    // This keeps the scratch table to at most one row, as in the loop above.
                    if (tmp.EstPayInd.PenEstIndPayments.Count() > 0) { tmp.EstPayInd.PenEstIndPayments[0].Delete(); }
                    tmp.EstPayInd.PenEstIndPayments.AcceptChanges();
                    tmp.EstPayInd.PenEstIndPayments.ImportRow(mRow);
                    // TxnNo stays as it was; only ModNo changes, e.g. (3, 5) becomes (7, 5).
                    tmp.EstPayInd.PenEstIndPayments.FindByModNoTxnNo(r.ModNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.EstPayInd.PenEstIndPayments.FindByModNoTxnNo(newModNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenEstPayInd.PenEstIndPayments.ImportRow(newRow);
                }

                // Same sequence, keyed by ModNo and TxnNo.
                foreach (DataRow mRow in _fileData.EstPayInd.PenEstIndCredElec.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenEstPayInd.PenEstIndCredElecRow)mRow;

                    if (tmp.EstPayInd.PenEstIndCredElec.Count() > 0) { tmp.EstPayInd.PenEstIndCredElec[0].Delete(); }
                    tmp.EstPayInd.PenEstIndCredElec.AcceptChanges();
                    tmp.EstPayInd.PenEstIndCredElec.ImportRow(mRow);
                    tmp.EstPayInd.PenEstIndCredElec.FindByModNoTxnNo(r.ModNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.EstPayInd.PenEstIndCredElec.FindByModNoTxnNo(newModNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenEstPayInd.PenEstIndCredElec.ImportRow(newRow);
                }

                // Same sequence, keyed by ModNo and TxnNo.
                foreach (DataRow mRow in _fileData.EstPayInd.PenEstIndExistPen.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenEstPayInd.PenEstIndExistPenRow)mRow;

                    if (tmp.EstPayInd.PenEstIndExistPen.Count() > 0) { tmp.EstPayInd.PenEstIndExistPen[0].Delete(); }
                    tmp.EstPayInd.PenEstIndExistPen.AcceptChanges();
                    tmp.EstPayInd.PenEstIndExistPen.ImportRow(mRow);
                    tmp.EstPayInd.PenEstIndExistPen.FindByModNoTxnNo(r.ModNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.EstPayInd.PenEstIndExistPen.FindByModNoTxnNo(newModNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenEstPayInd.PenEstIndExistPen.ImportRow(newRow);
                }

                // Same sequence, keyed by ModNo and TxnNo.
                foreach (DataRow mRow in _fileData.EstPayInd.PenEstIndWith.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenEstPayInd.PenEstIndWithRow)mRow;

                    if (tmp.EstPayInd.PenEstIndWith.Count() > 0) { tmp.EstPayInd.PenEstIndWith[0].Delete(); }
                    tmp.EstPayInd.PenEstIndWith.AcceptChanges();
                    tmp.EstPayInd.PenEstIndWith.ImportRow(mRow);
                    tmp.EstPayInd.PenEstIndWith.FindByModNoTxnNo(r.ModNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.EstPayInd.PenEstIndWith.FindByModNoTxnNo(newModNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenEstPayInd.PenEstIndWith.ImportRow(newRow);
                }

                // Same sequence, but rows are keyed by ModNo and Counter.
                foreach (DataRow mRow in _fileData.EstPayInd.PenEstIndDisRelief.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenEstPayInd.PenEstIndDisReliefRow)mRow;

                    if (tmp.EstPayInd.PenEstIndDisRelief.Count() > 0) { tmp.EstPayInd.PenEstIndDisRelief[0].Delete(); }
                    tmp.EstPayInd.PenEstIndDisRelief.AcceptChanges();
                    tmp.EstPayInd.PenEstIndDisRelief.ImportRow(mRow);
                    tmp.EstPayInd.PenEstIndDisRelief.FindByModNoCounter(r.ModNo, r.Counter)["ModNo"] = newModNo;
                    var newRow = tmp.EstPayInd.PenEstIndDisRelief.FindByModNoCounter(newModNo, r.Counter);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenEstPayInd.PenEstIndDisRelief.ImportRow(newRow);
                }

                // This table is keyed by ModNo alone, so there is at most one source row per
                // module and at most one row is copied here.
                foreach (DataRow mRow in _fileData.EstPayInd.PenEstIndSchedAI.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenEstPayInd.PenEstIndSchedAIRow)mRow;

                    if (tmp.EstPayInd.PenEstIndSchedAI.Count() > 0) { tmp.EstPayInd.PenEstIndSchedAI[0].Delete(); }
                    tmp.EstPayInd.PenEstIndSchedAI.AcceptChanges();
                    tmp.EstPayInd.PenEstIndSchedAI.ImportRow(mRow);
                    // The lookup takes only the module number: the row found under impModNo is
                    // renumbered, then found again under newModNo.
                    tmp.EstPayInd.PenEstIndSchedAI.FindByModNo(r.ModNo)["ModNo"] = newModNo;
                    var newRow = tmp.EstPayInd.PenEstIndSchedAI.FindByModNo(newModNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenEstPayInd.PenEstIndSchedAI.ImportRow(newRow);
                }
            }
        }

        /// <summary>
        /// Moves every PenFTFP row whose ModNo equals impModNo into _IC.DMIPenFTFP under newModNo,
        /// one table at a time, with the same scratch-table sequence as the EstPayInd import.
        /// </summary>
        private void ImportPenFTFP(int impModNo, int newModNo, FileDataAndID tmp)
        {
            // With no PenFTFP group in the file, tmp.PenFTFP and _IC.DMIPenFTFP are left as they
            // are.
            if (_fileData.PenFTFP != null)
            {
                // The target is created only when missing, so rows from earlier calls remain.
                if (_IC.DMIPenFTFP == null) { _IC.DMIPenFTFP = new TypedDataSets.dsPenFTFP(); }

                // A new scratch dataset is made for each call and replaces any previous one on
                // tmp.
                tmp.PenFTFP = new TypedDataSets.dsPenFTFP();

                // Calculation rows carry a three-part key, ModNo, PenNo and CalcNo, and only ModNo
                // is rewritten.
                foreach (DataRow mRow in _fileData.PenFTFP.PenFTFPCalc.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFTFP.PenFTFPCalcRow)mRow;

                    // Emptying the scratch table first keeps the key lookups unambiguous.
                    if (tmp.PenFTFP.PenFTFPCalc.Count() > 0) { tmp.PenFTFP.PenFTFPCalc[0].Delete(); }
                    tmp.PenFTFP.PenFTFPCalc.AcceptChanges();
                    tmp.PenFTFP.PenFTFPCalc.ImportRow(mRow);
                    // For example, (3, 1, 2) is found and its ModNo is set, giving (7, 1, 2).
                    tmp.PenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(r.ModNo, r.PenNo, r.CalcNo)["ModNo"] = newModNo;
                    var newRow = tmp.PenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(newModNo, r.PenNo, r.CalcNo);
                    // The edit is committed so that SetAdded, which needs an Unchanged row, can
                    // then mark it Added.
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFTFP.PenFTFPCalc.ImportRow(newRow);
                }

                // Same sequence, with a four-part key of ModNo, PenNo, CalcNo and TxnNo.
                foreach (DataRow mRow in _fileData.PenFTFP.PenFTFPAssess.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFTFP.PenFTFPAssessRow)mRow;

                    if (tmp.PenFTFP.PenFTFPAssess.Count() > 0) { tmp.PenFTFP.PenFTFPAssess[0].Delete(); }
                    tmp.PenFTFP.PenFTFPAssess.AcceptChanges();
                    tmp.PenFTFP.PenFTFPAssess.ImportRow(mRow);
                    tmp.PenFTFP.PenFTFPAssess.FindByModNoPenNoCalcNoTxnNo(r.ModNo, r.PenNo, r.CalcNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.PenFTFP.PenFTFPAssess.FindByModNoPenNoCalcNoTxnNo(newModNo, r.PenNo, r.CalcNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFTFP.PenFTFPAssess.ImportRow(newRow);
                }

                // Same four-part key as the assessment rows.
                foreach (DataRow mRow in _fileData.PenFTFP.PenFTFPPay.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFTFP.PenFTFPPayRow)mRow;

                    if (tmp.PenFTFP.PenFTFPPay.Count() > 0) { tmp.PenFTFP.PenFTFPPay[0].Delete(); }
                    tmp.PenFTFP.PenFTFPPay.AcceptChanges();
                    tmp.PenFTFP.PenFTFPPay.ImportRow(mRow);
                    tmp.PenFTFP.PenFTFPPay.FindByModNoPenNoCalcNoTxnNo(r.ModNo, r.PenNo, r.CalcNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.PenFTFP.PenFTFPPay.FindByModNoPenNoCalcNoTxnNo(newModNo, r.PenNo, r.CalcNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFTFP.PenFTFPPay.ImportRow(newRow);
                }

                // Same four-part key as the assessment rows.
                foreach (DataRow mRow in _fileData.PenFTFP.PenFTFPExist.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFTFP.PenFTFPExistRow)mRow;

                    if (tmp.PenFTFP.PenFTFPExist.Count() > 0) { tmp.PenFTFP.PenFTFPExist[0].Delete(); }
                    tmp.PenFTFP.PenFTFPExist.AcceptChanges();
                    tmp.PenFTFP.PenFTFPExist.ImportRow(mRow);
                    tmp.PenFTFP.PenFTFPExist.FindByModNoPenNoCalcNoTxnNo(r.ModNo, r.PenNo, r.CalcNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.PenFTFP.PenFTFPExist.FindByModNoPenNoCalcNoTxnNo(newModNo, r.PenNo, r.CalcNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFTFP.PenFTFPExist.ImportRow(newRow);
                }

                // Same sequence, with the last key part being Counter instead of TxnNo.
                foreach (DataRow mRow in _fileData.PenFTFP.PenFTFPNotice.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFTFP.PenFTFPNoticeRow)mRow;

                    if (tmp.PenFTFP.PenFTFPNotice.Count() > 0) { tmp.PenFTFP.PenFTFPNotice[0].Delete(); }
                    tmp.PenFTFP.PenFTFPNotice.AcceptChanges();
                    tmp.PenFTFP.PenFTFPNotice.ImportRow(mRow);
                    // The lookup uses ModNo, PenNo, CalcNo and Counter; the row is found under the
                    // old ModNo and then under the new one.
                    tmp.PenFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(r.ModNo, r.PenNo, r.CalcNo, r.Counter)["ModNo"] = newModNo;
                    var newRow = tmp.PenFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(newModNo, r.PenNo, r.CalcNo, r.Counter);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFTFP.PenFTFPNotice.ImportRow(newRow);
                }

                // Same sequence, keyed by ModNo, PenNo, CalcNo and Counter.
                foreach (DataRow mRow in _fileData.PenFTFP.PenFTFPInstall.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFTFP.PenFTFPInstallRow)mRow;

                    if (tmp.PenFTFP.PenFTFPInstall.Count() > 0) { tmp.PenFTFP.PenFTFPInstall[0].Delete(); }
                    tmp.PenFTFP.PenFTFPInstall.AcceptChanges();
                    tmp.PenFTFP.PenFTFPInstall.ImportRow(mRow);
                    tmp.PenFTFP.PenFTFPInstall.FindByModNoPenNoCalcNoCounter(r.ModNo, r.PenNo, r.CalcNo, r.Counter)["ModNo"] = newModNo;
                    var newRow = tmp.PenFTFP.PenFTFPInstall.FindByModNoPenNoCalcNoCounter(newModNo, r.PenNo, r.CalcNo, r.Counter);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFTFP.PenFTFPInstall.ImportRow(newRow);
                }

                // Same sequence, keyed by ModNo, PenNo, CalcNo and Counter. This is the last
                // PenFTFP table copied.
                foreach (DataRow mRow in _fileData.PenFTFP.PenFTFPBankrupt.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFTFP.PenFTFPBankruptRow)mRow;

                    if (tmp.PenFTFP.PenFTFPBankrupt.Count() > 0) { tmp.PenFTFP.PenFTFPBankrupt[0].Delete(); }
                    tmp.PenFTFP.PenFTFPBankrupt.AcceptChanges();
                    tmp.PenFTFP.PenFTFPBankrupt.ImportRow(mRow);
                    tmp.PenFTFP.PenFTFPBankrupt.FindByModNoPenNoCalcNoCounter(r.ModNo, r.PenNo, r.CalcNo, r.Counter)["ModNo"] = newModNo;
                    var newRow = tmp.PenFTFP.PenFTFPBankrupt.FindByModNoPenNoCalcNoCounter(newModNo, r.PenNo, r.CalcNo, r.Counter);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    // After the loops, _IC holds one Added row per matching source row, while
                    // tmp.PenFTFP keeps only the last row of each table.
                    _IC.DMIPenFTFP.PenFTFPBankrupt.ImportRow(newRow);
                }
            }
        }

        /// <summary>
        /// Moves every PenFraud row whose ModNo equals impModNo into _IC.DMIPenFraud under
        /// newModNo, for each of the five tables, with the same scratch-table renumbering as the
        /// other two imports.
        /// </summary>
        private void ImportPenFraud(int impModNo, int newModNo, FileDataAndID tmp)
        {
            // Nothing happens when the file has no PenFraud group.
            if (_fileData.PenFraud != null)
            {
                // An existing target dataset is reused so that rows already imported stay in it.
                if (_IC.DMIPenFraud == null) { _IC.DMIPenFraud = new TypedDataSets.dsPenFraud(); }

                // This is the scratch dataset for this call; it replaces any earlier one on tmp.
                tmp.PenFraud = new TypedDataSets.dsPenFraud();

                // The three-part key ModNo, PenNo and CalcNo is kept apart from ModNo, which is
                // changed.
                foreach (DataRow mRow in _fileData.PenFraud.PenFraudCalc.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFraud.PenFraudCalcRow)mRow;

                    if (tmp.PenFraud.PenFraudCalc.Count() > 0) { tmp.PenFraud.PenFraudCalc[0].Delete(); }
                    tmp.PenFraud.PenFraudCalc.AcceptChanges();
                    tmp.PenFraud.PenFraudCalc.ImportRow(mRow);
                    // For example, (3, 1, 4) becomes (7, 1, 4), and the source row in _fileData
                    // still reads (3, 1, 4).
                    tmp.PenFraud.PenFraudCalc.FindByModNoPenNoCalcNo(r.ModNo, r.PenNo, r.CalcNo)["ModNo"] = newModNo;
                    var newRow = tmp.PenFraud.PenFraudCalc.FindByModNoPenNoCalcNo(newModNo, r.PenNo, r.CalcNo);
                    // The row is committed and then marked Added, because SetAdded only accepts
                    // Unchanged rows.
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFraud.PenFraudCalc.ImportRow(newRow);
                }

                // Same sequence, with a four-part key ending in TxnNo.
                foreach (DataRow mRow in _fileData.PenFraud.PenFraudTaxAdj.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFraud.PenFraudTaxAdjRow)mRow;

                    if (tmp.PenFraud.PenFraudTaxAdj.Count() > 0) { tmp.PenFraud.PenFraudTaxAdj[0].Delete(); }
                    tmp.PenFraud.PenFraudTaxAdj.AcceptChanges();
                    tmp.PenFraud.PenFraudTaxAdj.ImportRow(mRow);
                    tmp.PenFraud.PenFraudTaxAdj.FindByModNoPenNoCalcNoTxnNo(r.ModNo, r.PenNo, r.CalcNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.PenFraud.PenFraudTaxAdj.FindByModNoPenNoCalcNoTxnNo(newModNo, r.PenNo, r.CalcNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFraud.PenFraudTaxAdj.ImportRow(newRow);
                }

                // Same four-part key as the tax adjustment rows.
                foreach (DataRow mRow in _fileData.PenFraud.PenFraudTotalTax.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFraud.PenFraudTotalTaxRow)mRow;

                    if (tmp.PenFraud.PenFraudTotalTax.Count() > 0) { tmp.PenFraud.PenFraudTotalTax[0].Delete(); }
                    tmp.PenFraud.PenFraudTotalTax.AcceptChanges();
                    tmp.PenFraud.PenFraudTotalTax.ImportRow(mRow);
                    tmp.PenFraud.PenFraudTotalTax.FindByModNoPenNoCalcNoTxnNo(r.ModNo, r.PenNo, r.CalcNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.PenFraud.PenFraudTotalTax.FindByModNoPenNoCalcNoTxnNo(newModNo, r.PenNo, r.CalcNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFraud.PenFraudTotalTax.ImportRow(newRow);
                }

                // Same four-part key as the tax adjustment rows.
                foreach (DataRow mRow in _fileData.PenFraud.PenFraudIntComp.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFraud.PenFraudIntCompRow)mRow;

                    if (tmp.PenFraud.PenFraudIntComp.Count() > 0) { tmp.PenFraud.PenFraudIntComp[0].Delete(); }
                    tmp.PenFraud.PenFraudIntComp.AcceptChanges();
                    tmp.PenFraud.PenFraudIntComp.ImportRow(mRow);
                    tmp.PenFraud.PenFraudIntComp.FindByModNoPenNoCalcNoTxnNo(r.ModNo, r.PenNo, r.CalcNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.PenFraud.PenFraudIntComp.FindByModNoPenNoCalcNoTxnNo(newModNo, r.PenNo, r.CalcNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    _IC.DMIPenFraud.PenFraudIntComp.ImportRow(newRow);
                }

                // Same four-part key. This is the last table copied for this group.
                foreach (DataRow mRow in _fileData.PenFraud.PenFraudExist.Select("ModNo=" + impModNo))
                {
                    var r = (TypedDataSets.dsPenFraud.PenFraudExistRow)mRow;

                    if (tmp.PenFraud.PenFraudExist.Count() > 0) { tmp.PenFraud.PenFraudExist[0].Delete(); }
                    tmp.PenFraud.PenFraudExist.AcceptChanges();
                    tmp.PenFraud.PenFraudExist.ImportRow(mRow);
                    tmp.PenFraud.PenFraudExist.FindByModNoPenNoCalcNoTxnNo(r.ModNo, r.PenNo, r.CalcNo, r.TxnNo)["ModNo"] = newModNo;
                    var newRow = tmp.PenFraud.PenFraudExist.FindByModNoPenNoCalcNoTxnNo(newModNo, r.PenNo, r.CalcNo, r.TxnNo);
                    newRow.AcceptChanges();
                    newRow.SetAdded();
                    // The row enters the shared table as Added under newModNo, with all other
                    // columns as they were in the file.
                    _IC.DMIPenFraud.PenFraudExist.ImportRow(newRow);
                }
            }
        }
    }
}
