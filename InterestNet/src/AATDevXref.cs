/*
 * Links offsetting transcript transactions in different modules by writing cross-reference fields
 * into both rows, then runs a cross-reference report and shows a summary. RunTool copies every
 * module's transcript rows into the working table _txns, and both matching procedures read and
 * edit only that copy. NoDlnXrefProc runs first, then DlnXrefProc runs the same five code pairs
 * four times, from strictest to loosest. Links written by earlier calls are checked by later
 * DlnXrefProc calls, so the call order decides which pairs win. The copy is compared with the live
 * transcript to count real changes, the report runs, and the copy is merged back into
 * DMIModule.Transcript.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    public class AATDevXref : IDisposable
    {
        private bool disposed = false;

        /// <summary>
        /// Holds module attributes for a candidate pair: the fields ending in 1 describe the module
        /// of the first transaction and are set once per first transaction, while the fields ending
        /// in 2 are overwritten for each candidate.
        /// </summary>
        private class XRefData
        {
            public int ModNo1;
            public int TaxType1;
            public int TaxYear1;
            public int TaxMonth1;
            public string IDNo1 = "";
            public string ModDesc1 = "";
            public int ModNo2;
            public int TaxType2;
            public int TaxYear2;
            public int TaxMonth2;
            public string IDNo2 = "";
            public string ModDesc2 = "";
        }

        #region private local variables...
        private IntNetCtrls _IC = null;
        private InterestNetSingleton.IntNetAppObj _ind = null;
        private RunColumn _run;
        private Panel _pnlOpt = null;
        private System.Collections.Generic.List<Int32> _moduleList = null;
        private Int32 _runTo = 0;
        /// <summary>
        /// Working copy of all transcript rows; the two matching procedures edit it and RunTool
        /// later compares it with the live Transcript table.
        /// </summary>
        private TypedDataSets.dsModule.TranscriptDataTable _txns = null;
        #endregion

        #region public methods...

        public AATDevXref(IntNetCtrls IC)
        {
            _IC = IC;
            // 2015/09/08 I think this works but kind of counterintuitive...This is the same as
            // InterestNetSingleton.IntNetAppObj.Instance...
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        #region Dispose...
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
            {
                disposed = true;
            }
        }
        ~AATDevXref()
        {
            Dispose(false);
        }
        #endregion Dispose
        #endregion public methods...

        #region public objects...

        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }
        public System.Windows.Forms.Panel PnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }
        public System.Collections.Generic.List<Int32> ModuleList
        {
            get { return _moduleList; }
            set { _moduleList = value; }
        }
        public Int32 RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }
        #endregion public objects...

        #region public booleans...
        public bool RunTool()
        {
            // A new table is built on each call, so xref edits from an earlier run of this tool
            // are only seen through the live Transcript rows.
            _txns = new TypedDataSets.dsModule.TranscriptDataTable();
            // Modules are taken with an empty filter, so all modules are included, in IDNo,
            // TaxType, TaxYear, TaxMonth, ModDesc order, and each module's current transcript rows
            // are added sorted by RefNo.
            foreach (DataRow dr in _IC.DMIModule.Module.Select("", "IDNo,TaxType,TaxYear,TaxMonth,ModDesc"))
            {
                TypedDataSets.dsModule.ModuleRow mrow = (TypedDataSets.dsModule.ModuleRow)dr;
                _txns.Merge(new DataView(_IC.DMIModule.Transcript, "ModNo=" + mrow.ModNo,
                    "RefNo", DataViewRowState.CurrentRows).ToTable());
                // Accepting after each merge leaves every copied row Unchanged, so only edits made
                // by the matching procedures show as Modified in the count below.
                _txns.AcceptChanges();
            }
            // xrefchanges counts pairs written, one per pair and including rewrites of a link that
            // already existed, so it only decides whether the row check below runs.
            Int32 xrefchanges = 0;
            // The no-DLN pairs (836 with 716, 830 with 710) run first and overwrite without
            // checking existing xref fields, so later DLN passes must agree with any link they
            // made.
            xrefchanges += NoDlnXrefProc(836, 716);
            xrefchanges += NoDlnXrefProc(830, 710);
            // The same five code pairs run four times with (dln_match, tax_id_match) set to (1,1),
            // (1,0), (0,1), (0,0); a pair linked in a stricter pass fixes the xref fields that the
            // looser passes then check against.
            Int32 dln_match = 1;
            Int32 tax_id_match = 1;
            xrefchanges += DlnXrefProc(820, 700, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(824, 706, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(826, 706, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(850, 730, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(856, 736, dln_match, tax_id_match);
            dln_match = 1;
            tax_id_match = 0;
            xrefchanges += DlnXrefProc(820, 700, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(824, 706, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(826, 706, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(850, 730, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(856, 736, dln_match, tax_id_match);
            dln_match = 0;
            tax_id_match = 1;
            xrefchanges += DlnXrefProc(820, 700, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(824, 706, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(826, 706, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(850, 730, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(856, 736, dln_match, tax_id_match);
            dln_match = 0;
            tax_id_match = 0;
            xrefchanges += DlnXrefProc(820, 700, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(824, 706, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(826, 706, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(850, 730, dln_match, tax_id_match);
            xrefchanges += DlnXrefProc(856, 736, dln_match, tax_id_match);
            Int32 moddets = 0;
            if (xrefchanges > 0)
            {
                // A row is counted only if its xref fields differ from the live row; a Modified
                // row that ends up equal to the live row is returned to its original values.
                // Example: a new link between two transactions adds 1 to xrefchanges but 2 to
                // moddets.
                foreach (TypedDataSets.dsModule.TranscriptRow tran in _txns)
                {
                    if (tran.RowState == DataRowState.Modified)
                    {
                        TypedDataSets.dsModule.TranscriptRow modtxn =
                           _IC.DMIModule.Transcript.FindByModNoTxnNo(tran.ModNo, tran.TxnNo);
                        if (modtxn.XrefTxnNo == tran.XrefTxnNo &&
                            modtxn.XrefTaxID == tran.XrefTaxID &&
                            modtxn.XrefYR == tran.XrefYR &&
                            modtxn.XrefMO == tran.XrefMO &&
                            modtxn.XrefTaxType == tran.XrefTaxType &&
                            modtxn.XrefModDesc == tran.XrefModDesc)
                        {
                            tran.RejectChanges();

                        }
                        else
                        {
                            moddets++;
                        }
                    }
                }
            }
            // declare handles...
            Boolean analok = false;
            // Summary lines shown in the message box after the report.
            string reportupdated;
            string reportrun;
            // run the cross reference report...
            using (AATXRefDevRep col = new AATXRefDevRep(_IC))
            {
                // set form radio button to view only...
                RadioButton rb = (RadioButton)_pnlOpt.Controls["rdoView"];
                // PnlOpt must be set and hold a RadioButton named rdoView; if the control is not
                // there the cast gives null and setting Checked throws.
                rb.Checked = true;
                col.PnlOpt = _pnlOpt;
                col.Run = _run;
                col.RunTo = _runTo;
                // analok holds the report tool's result and only chooses the summary text; it does
                // not change what RunTool returns.
                analok = col.RunTool();
            }
            // updated records text for the summary...
            switch (moddets)
            {
                // Example: moddets 0 gives "No records updated", 1 gives "1 record updated", 5
                // gives "5 records updated".
                case 1:
                    reportupdated = "1 record updated";
                    break;
                case 0:
                    reportupdated = "No records updated";
                    break;
                default:
                    reportupdated = (moddets.ToString() + " records updated");
                    break;
            }
            // tool success?...
            reportrun = analok == true ? "Report Successfully Run" : "No transactions - report not run";
            // custom message box show...
            DMIMessageBox.Show(_IC.MainFrm,
                               "\t\tPROGRAM SUMMARY STATS:\n" +
                               "==========================================\n" +
                               "   X-Ref Development:\t" + reportupdated +
                               "\n   X-Ref Research Report:\t" + reportrun, "Account Analysis",
                                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Put transcript ROW changes back into the transcript table after...
            _IC.DMIModule.Transcript.Merge(_txns);
            // Returns true whether or not the report ran, after the working copy has been merged
            // back into the live transcript.
            return true;
        }

        #endregion public booleans...
        /// <summary>
        /// For each row with TranCD Code1, looks at rows with TranCD Code2 in other modules whose
        /// amount offsets it; dln_match 1 also requires equal DLN values and tax_id_match 1
        /// requires equal module IDNo. Passing 0 drops that requirement. Returns the number of
        /// pairs written.
        /// </summary>
        private Int32 DlnXrefProc(Int32 Code1, Int32 Code2, Int32 dln_match, Int32 tax_id_match)
        {
            Int32 changes = 0;
            foreach (DataRow dr in _txns.Select("TranCD = " + Code1.ToString()))
            {
                TypedDataSets.dsModule.TranscriptRow tr1 = (TypedDataSets.dsModule.TranscriptRow)dr;
                TypedDataSets.dsModule.ModuleRow mr1 = _IC.DMIModule.Module.FindByModNo(tr1.ModNo);
                XRefData midrow = new XRefData();
                midrow.ModNo1 = mr1.ModNo;
                midrow.IDNo1 = mr1.IDNo;
                midrow.TaxType1 = mr1.TaxType;
                midrow.TaxYear1 = mr1.TaxYear;
                midrow.TaxMonth1 = mr1.TaxMonth;
                midrow.ModDesc1 = mr1.ModDesc;
                // The defaults differ ("x" against "y"), so when DMIProc is null or neither row
                // has a TranVal row with ValCD 4001 or 6027, the DLN test fails and only a pass
                // with dln_match 0 can link them.
                Object dln1 = "x";
                if (_IC.DMIProc != null)
                {
                    DataRow[] dlnrows = _IC.DMIProc.TranVal.Select("ModNo=" + midrow.ModNo1.ToString() +
                        " and TxnNo=" + tr1.TxnNo.ToString() + " and ValCD in (4001,6027)");
                    if (dlnrows.Count() > 0)
                    {
                        // When several TranVal rows match, only the first one returned by Select
                        // is used.
                        dln1 = dlnrows[0]["sValue"];
                    }
                }
                // Candidates come from every other module; the same module is never paired with
                // itself.
                foreach (DataRow dq in _txns.Select("ModNo<>" + midrow.ModNo1.ToString() + " and TranCD=" + Code2.ToString()))
                {
                    TypedDataSets.dsModule.TranscriptRow tr2 = (TypedDataSets.dsModule.TranscriptRow)dq;
                    // Offset test: for amounts 250.00 and -250.00 the sum is 0 and the row is
                    // kept; for 250.00 and -249.995 the absolute sum is 0.005, which is still
                    // below 0.01.
                    if (Math.Abs(tr1.TxnAMT + tr2.TxnAMT) < 0.01)
                    {
                        Object dln2 = "y";
                        if (_IC.DMIProc != null)
                        {
                            DataRow[] dlnrows = _IC.DMIProc.TranVal.Select("ModNo=" + tr2.ModNo.ToString() + " and TxnNo=" +
                                tr2.TxnNo.ToString() + " and ValCD in (4001,6027)");
                            if (dlnrows.Count() > 0)
                            {
                                dln2 = dlnrows[0]["sValue"];
                            }
                        }
                        if (dln1.Equals(dln2) == true || dln_match == 0)
                        {
                            TypedDataSets.dsModule.ModuleRow mr2 = _IC.DMIModule.Module.FindByModNo(tr2.ModNo);
                            if (mr1.IDNo.Equals(mr2.IDNo) == true || tax_id_match == 0)
                            {
                                midrow.ModNo2 = mr2.ModNo;
                                midrow.IDNo2 = mr2.IDNo;
                                midrow.TaxType2 = mr2.TaxType;
                                midrow.TaxYear2 = mr2.TaxYear;
                                midrow.TaxMonth2 = mr2.TaxMonth;
                                midrow.ModDesc2 = mr2.ModDesc;
                                // Each blank or zero xref field on either row means unset and
                                // blocks nothing; a set field must point at the other row's module
                                // (or, for tr1's XrefTxnNo, at tr2's TxnNo). The chain stops at
                                // the first mismatch, and tr2's own XrefTxnNo is not among the
                                // checks.
                                Boolean transfer_ok = true;
                                if (tr1.XrefTaxID.Trim().Length > 0 && tr1.XrefTaxID.Trim() != midrow.IDNo2.Trim())
                                {
                                    transfer_ok = false;
                                }
                                else if (tr1.XrefYR > 0 && tr1.XrefYR != midrow.TaxYear2)
                                {
                                    transfer_ok = false;
                                }
                                else if (tr1.XrefMO > 0 && tr1.XrefMO != midrow.TaxMonth2)
                                {
                                    transfer_ok = false;
                                }
                                else if (tr1.XrefTaxType > 0 && tr1.XrefTaxType != midrow.TaxType2)
                                {
                                    transfer_ok = false;
                                }
                                else if (tr1.XrefTxnNo > 0 && tr1.XrefTxnNo != tr2.TxnNo)
                                {
                                    transfer_ok = false;
                                }
                                else if (tr2.XrefTaxID.Trim().Length > 0 && tr2.XrefTaxID.Trim() != midrow.IDNo1.Trim())
                                {
                                    transfer_ok = false;
                                }
                                else if (tr2.XrefYR > 0 && tr2.XrefYR != midrow.TaxYear1)
                                {
                                    transfer_ok = false;
                                }
                                else if (tr2.XrefMO > 0 && tr2.XrefMO != midrow.TaxMonth1)
                                {
                                    transfer_ok = false;
                                }
                                else if (tr2.XrefTaxType > 0 && tr2.XrefTaxType != midrow.TaxType1)
                                {
                                    transfer_ok = false;
                                }
                                // An accepted candidate writes tr1's fields. Once tr1 holds a
                                // non-zero XrefTxnNo, only that same transaction is accepted
                                // again.
                                if (transfer_ok == true)
                                {
                                    // Both rows are written so each points at the other's module
                                    // and transaction; changes goes up once per pair, not once per
                                    // row.
                                    tr1.XrefTaxID = midrow.IDNo2;
                                    tr1.XrefTaxType = midrow.TaxType2;
                                    tr1.XrefYR = midrow.TaxYear2;
                                    tr1.XrefMO = midrow.TaxMonth2;
                                    tr1.XrefModDesc = midrow.ModDesc2;
                                    tr1.XrefTxnNo = tr2.TxnNo;
                                    tr2.XrefTaxID = midrow.IDNo1;
                                    tr2.XrefTaxType = midrow.TaxType1;
                                    tr2.XrefYR = midrow.TaxYear1;
                                    tr2.XrefMO = midrow.TaxMonth1;
                                    tr2.XrefModDesc = midrow.ModDesc1;
                                    tr2.XrefTxnNo = tr1.TxnNo;
                                    changes++;
                                }
                            }
                        }
                    }
                }
            }
            return changes;
        }
        /// <summary>
        /// Pairs rows with TranCD Code1 and Code2 in other modules when both modules have the same
        /// IDNo and TaxType, the candidate's TaxYear is one greater, and the amounts offset.
        /// Existing xref fields are not checked and are overwritten. Returns the number of pairs
        /// written.
        /// </summary>
        private Int32 NoDlnXrefProc(Int32 Code1, Int32 Code2)
        {
            Int32 changes = 0;
            foreach (DataRow dr in _txns.Select("TranCD = " + Code1.ToString()))
            {
                TypedDataSets.dsModule.TranscriptRow tr1 = (TypedDataSets.dsModule.TranscriptRow)dr;
                TypedDataSets.dsModule.ModuleRow mr1 = _IC.DMIModule.Module.FindByModNo(tr1.ModNo);
                XRefData midrow = new XRefData();
                midrow.ModNo1 = mr1.ModNo;
                midrow.IDNo1 = mr1.IDNo;
                midrow.TaxType1 = mr1.TaxType;
                midrow.TaxYear1 = mr1.TaxYear;
                midrow.TaxMonth1 = mr1.TaxMonth;
                midrow.ModDesc1 = mr1.ModDesc;
                foreach (DataRow dq in _txns.Select("ModNo<>" + midrow.ModNo1.ToString() + " and TranCD = " +
                    Code2.ToString()))
                {
                    TypedDataSets.dsModule.TranscriptRow tr2 = (TypedDataSets.dsModule.TranscriptRow)dq;
                    // Side 2 of midrow is refilled for every candidate, while side 1 stays the
                    // same for the whole inner loop.
                    TypedDataSets.dsModule.ModuleRow mr2 = _IC.DMIModule.Module.FindByModNo(tr2.ModNo);
                    midrow.ModNo2 = mr2.ModNo;
                    midrow.IDNo2 = mr2.IDNo;
                    midrow.TaxType2 = mr2.TaxType;
                    midrow.TaxYear2 = mr2.TaxYear;
                    midrow.TaxMonth2 = mr2.TaxMonth;
                    midrow.ModDesc2 = mr2.ModDesc;
                    Int32 match;
                    // Only module fields are compared, and TaxMonth is not among them. Example:
                    // IDNo and TaxType equal with TaxYear1 2010 and TaxYear2 2011 gives match 1;
                    // 2010 and 2010 gives 0.
                    if (midrow.IDNo1 == midrow.IDNo2 && midrow.TaxType1 == midrow.TaxType2 &&
                        midrow.TaxYear1 == midrow.TaxYear2 - 1)
                    {
                        match = 1;
                    }
                    else
                    {
                        match = 0;
                    }
                    // The absolute amount sum is tested against zero with CompareDoubles, so
                    // 100.00 with -100.00 passes, and the module match must also hold.
                    if (DataUtil.CompareDoubles(Math.Abs(tr1.TxnAMT + tr2.TxnAMT), 0) && match == 1)
                    {
                        // If several candidates pass for the same tr1, each one is written in
                        // turn, so tr1 keeps the last one while the earlier tr2 rows still point
                        // back at tr1.
                        tr1.XrefTaxID = midrow.IDNo2;
                        tr1.XrefTaxType = midrow.TaxType2;
                        tr1.XrefYR = midrow.TaxYear2;
                        tr1.XrefMO = midrow.TaxMonth2;
                        tr1.XrefModDesc = midrow.ModDesc2;
                        tr1.XrefTxnNo = tr2.TxnNo;
                        tr2.XrefTaxID = midrow.IDNo1;
                        tr2.XrefTaxType = midrow.TaxType1;
                        tr2.XrefYR = midrow.TaxYear1;
                        tr2.XrefMO = midrow.TaxMonth1;
                        tr2.XrefModDesc = midrow.ModDesc1;
                        tr2.XrefTxnNo = tr1.TxnNo;
                        changes++;
                    }
                }
            }
            return changes;
        }
    }

}
