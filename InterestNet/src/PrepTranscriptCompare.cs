/*
 * Builds a side-by-side comparison table of transcript entries from two module data sets, side A
 * and side B, for a report. The caller assigns the data sets, module selections, file names and
 * filter flags through the properties and then calls PrepartData, whose result is read back
 * through dtDet. For each selected A module, LoadReportTable finds a B module, pairs A and B
 * transcripts on code, date and amount, and adds one-sided rows for transcripts left without a
 * partner. It then drops rows that show no difference of interest, removes rows by transaction
 * class according to the three flags, and adds module-only rows for module pairs whose settings
 * differ but have no rows left. Finally it nulls placeholder dates and returns a copy of the table
 * with an RptLink column.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using TypedDataSets;
using InterestNet.Properties;

namespace InterestNet
{
    /// <summary>
    /// Holds the inputs set through its properties and the table built from them. Calling
    /// PrepartData again rebuilds the table from the current inputs and replaces what dtDet
    /// returns.
    /// </summary>
    public class PrepTranscriptCompare : IDisposable
    {
        // Track whether Dispose has been called.
        private bool disposed;

        /// <summary>
        /// Result of the last PrepartData call, exposed read-only through dtDet; null until
        /// PrepartData has run.
        /// </summary>
        private DataTable _rptDet;
        /// <summary>
        /// The three transaction-class flags. When all three are set, no row is removed by class;
        /// otherwise LoadReportTable chooses one removal filter from the combination.
        /// </summary>
        private bool _includedTransactions;
        private bool _interestTransactions;
        private bool _allOtherTransactions;
        /// <summary>
        /// When set, only transcript rows with Added=0 are read on both sides, every row gets lorig
        /// true, and matched rows are dropped when code, amount and date agree, instead of when
        /// their detail fields agree.
        /// </summary>
        private bool _originalTranscriptsOnly;

        private IntNetCtrls     _IC;
        /// <summary>
        /// Application singleton whose StaticINData and JurInt tables turn status, transaction
        /// type, tax type and jurisdiction codes into text for the report.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// The two module data sets being compared. Side A is walked module by module, and side B
        /// is searched for counterparts.
        /// </summary>
        private dsModule _fileAData;
        private dsModule _fileBData;
        /// <summary>
        /// ModNo keys of the chosen modules. Every A entry is looked up in FileAData. The B list is
        /// read only when modules are not matched by identity, and then only its first entry.
        /// </summary>
        private List<int>       _selectedAModules;
        private List<int>       _selectedBModules;
        /// <summary>
        /// Copied into client1 and client2 of every report row to label the two sides.
        /// </summary>
        private string      _fileNameA;
        private string      _fileNameB;

        /// <summary>
        /// Only captures references. The data, selections and flags must be assigned through the
        /// properties before PrepartData runs.
        /// </summary>
        public PrepTranscriptCompare(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        /// <summary>
        /// Marks the object disposed and keeps the finalizer from running; no resources are
        /// released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reached from both the public Dispose and the finalizer. The disposing argument is not
        /// consulted, and a repeat call changes nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        //  Use C# destructor syntax for finalization code.
        ~PrepTranscriptCompare()
        {
            // Simply call Dispose(false).
            Dispose(false);
        }
        public dsModule FileAData
        {
            get
            {
                return _fileAData;
            }
            set
            {
                _fileAData = value;
            }
        }
        public dsModule FileBData
        {
            get
            {
                return _fileBData;
            }
            set
            {
                _fileBData = value;
            }
        }
        /// <summary>
        /// Each listed ModNo is looked up with FindByModNo in FileAData.Module, and the resulting
        /// row is read directly, so the row has to exist there.
        /// </summary>
        public List<int> SelectedAModules
        {
            get
            {
                return _selectedAModules;
            }
            set
            {
                _selectedAModules = value;
            }
        }
        /// <summary>
        /// Read only when PrepartData is called with matchingModules false. Only its first entry is
        /// used, and every A module is then compared with that one B module.
        /// </summary>
        public List<int> SelectedBModules
        {
            get
            {
                return _selectedBModules;
            }
            set
            {
                _selectedBModules = value;
            }
        }
        public bool IncludedTransactions
        {
            get
            {
                return _includedTransactions;
            }
            set
            {
                _includedTransactions = value;
            }
        }
        public bool InterestTransactions
        {
            get
            {
                return _interestTransactions;
            }
            set
            {
                _interestTransactions = value;
            }
        }
        public bool AllOtherTransactions
        {
            get
            {
                return _allOtherTransactions;
            }
            set
            {
                _allOtherTransactions = value;
            }
        }
        public bool OriginalTranscriptInfoONLY
        {
            get
            {
                return _originalTranscriptsOnly;
            }
            set
            {
                _originalTranscriptsOnly = value;
            }
        }
        public string FileNameA
        {
            get
            {
                return _fileNameA;
            }
            set
            {
                _fileNameA = value;
            }
        }
        public string FileNameB
        {
            get
            {
                return _fileNameB;
            }
            set
            {
                _fileNameB = value;
            }
        }
        /// <summary>
        /// Table filled by PrepartData. Its TableName is "1" and every row carries RptLink 1.
        /// </summary>
        public DataTable dtDet
        {
            get
            {
                return _rptDet;
            }
        }

        /// <summary>
        /// matchingModules true pairs each selected A module with the B module that has the same
        /// IDNo, tax type, year, month, jurisdiction and description. False pairs every A module
        /// with the first selected B module. Returns false only when LoadReportTable gives back no
        /// table.
        /// </summary>
        public bool PrepartData(bool matchingModules)
        {
            _rptDet = LoadReportTable(matchingModules);
            if (_rptDet == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rows are gathered in the typed TransCompare table rptTable and copied to a plain
        /// DataTable only at the end. Lookups on rptTable by TxnNo and module number keep each
        /// transcript in a single row across all three passes.
        /// </summary>
        private DataTable LoadReportTable(bool matching)
        {
            // nGroup numbers the A modules in SelectedAModules order, starting at 1, and tags
            // every row of that module. It is raised before the B lookup, so a module with no
            // counterpart still uses up a number.
            int nGroup = 0;
            // Fixed side numbers written to nclone and ncltwo on every row and repeated in the
            // duplicate-check filters.
            int nCnLcA = 1;
            int nCnLcB = 2;

            AnalyzeReportsData.TransCompareDataTable rptTable = new AnalyzeReportsData.TransCompareDataTable();

            foreach (int modA in _selectedAModules)
            {
                nGroup++;
                // Typed FindBy methods look up a row by the table's primary key.
                dsModule.ModuleRow modAr = _fileAData.Module.FindByModNo(modA);
                dsModule.ModuleRow modBr = null;
                if (matching)
                {
                    // Builds a DataTable filter from A's identifying fields. Single quotes in
                    // ModDesc are doubled so the description stays inside its quoted literal; for
                    // example, Year's End becomes Year''s End in the filter.
                    DataRow[] rows = _fileBData.Module.Select("IDNo='" + modAr.IDNo + "' and TaxType=" + modAr.TaxType.ToString() + " and TaxYear=" + modAr.TaxYear.ToString() + " and TaxMonth=" + modAr.TaxMonth.ToString() + " and JurCD=" + modAr.JurCD + " and ModDesc='" + modAr.ModDesc.Replace("'", "''") + "'");
                    if (rows.Count<DataRow>() > 0)
                    {
                        // When several B modules fit, only the first one returned is used.
                        modBr = (dsModule.ModuleRow)rows[0];
                    }
                }
                else
                {
                    // Without matching, every A module is compared with the same B module, the
                    // first in SelectedBModules.
                    modBr = _fileBData.Module.FindByModNo(_selectedBModules[0]);
                }
                if (modBr == null)
                {
                    // If no B module is found, nothing is written for this A module, not even its
                    // A-only transcripts.
                    continue;
                }

                //  Compare modules
                string modStatusA = _ind.StaticINData.ModStatus.FindByModStat(modAr.ModStatus).StatDesc;
                string modStatusB = _ind.StaticINData.ModStatus.FindByModStat(modBr.ModStatus).StatDesc;
                // Each status description holds a status and a reason, split at the first '/'. For
                // a description X/Y, the status is X and the reason is Y. The halves are compared
                // separately and written to mod_status/modstat2 for A and mod_status2/modstat22
                // for B.
                string sModStatA = modStatusA.Substring(0, modStatusA.IndexOf('/'));
                string sReasonStatA = modStatusA.Substring(modStatusA.IndexOf('/')+1);
                string sModStatB = modStatusB.Substring(0, modStatusB.IndexOf('/'));
                string sReasonStatB = modStatusB.Substring(modStatusB.IndexOf('/')+1);
                // The second hot date counts only when ResetHot is 1; otherwise it is taken as 0.
                // A Hot2DT value stored alongside any other ResetHot value is therefore ignored in
                // both comparisons and in retfiled.
                int nHOT2DTA = (modAr.ResetHot == 1 ? modAr.Hot2DT : 0);
                int nHOT2DTB = (modBr.ResetHot == 1 ? modBr.Hot2DT : 0);
                // lHOT2Diff is false when both sides have ResetHot 0, or both have 1 with the same
                // effective date. Any other case is a difference: A with ResetHot 1 and B with
                // ResetHot 0 gives true whatever the dates.
                bool lHOT2Diff = ((modAr.ResetHot == 0 && modBr.ResetHot == 0) ? false : (modAr.ResetHot == 1 && modBr.ResetHot == 1 && nHOT2DTA == nHOT2DTB) ? false : true);
                // lModDiff is true when any module date, amount, on/off switch or method differs,
                // or the effective second hot date differs, or either half of the status differs.
                bool lModDiff = ((modAr.NetUnderDT == modBr.NetUnderDT &&
                    modAr.NetOverDT == modBr.NetOverDT &&
                    modAr.GattDT == modBr.GattDT &&
                    modAr.GattAmount == modBr.GattAmount &&
                    modAr.HotDT == modBr.HotDT &&
                    modAr.HotAmount == modBr.HotAmount &&
                    modAr.GattOn == modBr.GattOn &&
                    modAr.HotOn == modBr.HotOn &&
                    modAr.ResetHot == modBr.ResetHot &&
                    modAr.GattMeth == modBr.GattMeth &&
                    modAr.HotMeth == modBr.HotMeth &&
                    nHOT2DTA == nHOT2DTB &&
                    sModStatA == sModStatB &&
                    sReasonStatA == sReasonStatB) ? false : true );

                // Appended to every transcript filter below, so in original-only mode both sides
                // read only rows with Added=0.
                string sNeedAdded = (_originalTranscriptsOnly ? " and Added=0" : "");
                // A's transcripts are walked in RefNo order, so when several A rows could take the
                // same B row, the lower RefNo claims it first.
                foreach (dsModule.TranscriptRow transA in _fileAData.Transcript.Select("ModNo=" + modAr.ModNo + sNeedAdded, "RefNo"))
                {
                    dsModule.TranscriptRow transB = null;
                    DataRow[] resB = null;
                    // lFound and nRowNum record whether a same-RefNo B row also has an equal
                    // amount, and at which index it was found.
                    bool lFound = false;
                    int nRowNum = -1;
                    // First search: B rows in the paired module with the same transaction code,
                    // date and RefNo.
                    resB = _fileBData.Transcript.Select("ModNo=" + modBr.ModNo + sNeedAdded + " and TranCD=" + transA.TranCD + " and TxnDT=" + transA.TxnDT + " and RefNo=" + transA.RefNo);
                    if (resB.Count<DataRow>() > 0)
                    {
                        for (int nTx = 0; nTx < resB.Count<DataRow>(); nTx++)
                        {
                            // Amounts are compared as doubles through DataUtil.CompareDoubles; the
                            // first equal one ends the search.
                            if (DataUtil.CompareDoubles(Convert.ToDouble(resB[nTx]["TxnAMT"]), Convert.ToDouble(transA.TxnAMT)))//  Entry is same
                            {
                                lFound = true;
                                nRowNum = nTx;
                                break;
                            }
                        }
                    }
                    if (!lFound)
                    {
                        // No same-RefNo row had an equal amount, so the search is widened to any
                        // RefNo with the same code and date. The pairing then rests on code, date
                        // and amount alone.
                        resB = _fileBData.Transcript.Select("ModNo=" + modBr.ModNo + sNeedAdded + " and TranCD=" + transA.TranCD + " and TxnDT=" + transA.TxnDT);
                    }

                    if (resB.Count<DataRow>() > 0)
                    {
                        // After a same-RefNo hit, the scan starts at that row and continues only
                        // through the same-RefNo set; otherwise it scans the widened set from the
                        // start. For example, same-RefNo B amounts 50 and 100 against A's 100 give
                        // nRowNum 1. If that B row is already paired, the scan ends and A stays
                        // unpaired.
                        int nStartLoop = 0;
                        if (lFound)
                            nStartLoop = nRowNum;
                        for (int nTX = nStartLoop; nTX < resB.Count<DataRow>(); nTX++)
                        {
                            transB = (dsModule.TranscriptRow)resB[nTX];
                            if (DataUtil.CompareDoubles(Convert.ToDouble(transB.TxnAMT), Convert.ToDouble(transA.TxnAMT)))//  Entry is same
                            {
                                // Transaction type codes become their descriptions; the
                                // non-matching delete filter compares these texts.
                                string typeA = _ind.StaticINData.TranType.FindByTranType(transA.TranType).TypeDesc;
                                string typeB = _ind.StaticINData.TranType.FindByTranType(transB.TranType).TypeDesc;

                                // A B transcript can be paired only once. A B row whose TxnNo and
                                // module already appear in tr2recno/nmodno2 is passed over for the
                                // next candidate.
                                if (rptTable.Select("tr2recno=" + transB.TxnNo + " and ncltwo=" + nCnLcB + " and nmodno2=" + transB.ModNo).Length <= 0)
                                {
                                    // A paired row carries both transcripts plus both modules'
                                    // settings, so each row stands alone in the report.
                                    AnalyzeReportsData.TransCompareRow repOutRowA = rptTable.NewTransCompareRow();
                                    repOutRowA.client1 = _fileNameA;
                                    repOutRowA.id_no1 = modAr.IDNo;
                                    // yearmo is the year, a slash, and the month padded to two
                                    // digits; TaxMonth 3 gives 03 after the slash.
                                    repOutRowA.yearmo1 = modAr.TaxYear.ToString() + "/" + modAr.TaxMonth.ToString().PadLeft(2, '0');
                                    // The tax type's short description is joined to ModDesc with
                                    // no separator.
                                    repOutRowA.typedesc1 = _ind.StaticINData.TaxType.FindByTaxType(modAr.TaxType).sDesc + modAr.ModDesc;
                                    repOutRowA.code1 = transA.TranCD;
                                    repOutRowA.amount1 = transA.TxnAMT;
                                    repOutRowA.ddate1 = DataUtil.IntDateToDateTime(transA.TxnDT);
                                    repOutRowA.nrecord1 = transA.RefNo;
                                    repOutRowA.adjdate1 = DataUtil.IntDateToDateTime(transA.AdjDT);
                                    repOutRowA.suspdate1 = DataUtil.IntDateToDateTime(transA.SuspDT);
                                    repOutRowA.excl_code1 = transA.ExcludeCD;
                                    repOutRowA.trantype1 = typeA;
                                    // The suspension code is reported as 0 when SuspDT is 0 or the
                                    // row is of the Limit transaction type; otherwise the stored
                                    // SuspCD is used.
                                    repOutRowA.suspcode1 = ((transA.SuspDT == 0 || transA.TranType == (int)TranTypeCD.Limit) ? 0 : transA.SuspCD);
                                    repOutRowA.gattcode1 = transA.ReduceGATT;
                                    repOutRowA.client2 = _fileNameB;
                                    repOutRowA.id_no2 = modBr.IDNo;
                                    repOutRowA.yearmo2 = modBr.TaxYear.ToString() + "/" + modBr.TaxMonth.ToString().PadLeft(2, '0');
                                    repOutRowA.typedesc2 = _ind.StaticINData.TaxType.FindByTaxType(modBr.TaxType).sDesc + modBr.ModDesc;
                                    repOutRowA.code2 = transB.TranCD;
                                    repOutRowA.amount2 = transB.TxnAMT;
                                    repOutRowA.ddate2 = DataUtil.IntDateToDateTime(transB.TxnDT);
                                    repOutRowA.nrecord2 = transB.RefNo;
                                    repOutRowA.adjdate2 = DataUtil.IntDateToDateTime(transB.AdjDT);
                                    repOutRowA.suspdate2 = DataUtil.IntDateToDateTime(transB.SuspDT);
                                    repOutRowA.excl_code2 = transB.ExcludeCD;
                                    repOutRowA.trantype2 = typeB;
                                    repOutRowA.suspcode2 = ((transB.SuspDT == 0 || transB.TranType == (int)TranTypeCD.Limit) ? 0 : transB.SuspCD);
                                    repOutRowA.gattcode2 = transB.ReduceGATT;
                                    // ngroup ties every row of one A module together.
                                    repOutRowA.ngroup = nGroup;

                                    // Status and reason halves of both modules, and the module
                                    // dates and amounts, are repeated on every row of the pair.
                                    repOutRowA.mod_status = sModStatA;
                                    repOutRowA.modstat2 = sReasonStatA;
                                    repOutRowA.dnetunder = DataUtil.IntDateToDateTime(modAr.NetUnderDT);
                                    repOutRowA.dnetover = DataUtil.IntDateToDateTime(modAr.NetOverDT);
                                    repOutRowA.gatt_date = DataUtil.IntDateToDateTime(modAr.GattDT);
                                    repOutRowA.hot_date = DataUtil.IntDateToDateTime(modAr.HotDT);
                                    repOutRowA.gatt_amt = modAr.GattAmount;
                                    repOutRowA.hot_amt = modAr.HotAmount;
                                    repOutRowA.mod_status2 = sModStatB;
                                    repOutRowA.modstat22 = sReasonStatB;
                                    repOutRowA.dnetunder2 = DataUtil.IntDateToDateTime(modBr.NetUnderDT);
                                    repOutRowA.dnetover2 = DataUtil.IntDateToDateTime(modBr.NetOverDT);
                                    repOutRowA.gatt_date2 = DataUtil.IntDateToDateTime(modBr.GattDT);
                                    repOutRowA.hot_date2 = DataUtil.IntDateToDateTime(modBr.HotDT);
                                    repOutRowA.gatt_amt2 = modBr.GattAmount;
                                    repOutRowA.hot_amt2 = modBr.HotAmount;
                                    // Integer switches become booleans; only the value 1 counts as
                                    // true.
                                    repOutRowA.gatt_non1 = (modAr.GattOn == 1 ? true : false);
                                    repOutRowA.gatt_non2 = (modBr.GattOn == 1 ? true : false);
                                    repOutRowA.hot_int1 = (modAr.HotOn == 1 ? true : false);
                                    repOutRowA.hot_int2 = (modBr.HotOn == 1 ? true : false);
                                    repOutRowA.gattmeth1 = modAr.GattMeth;
                                    repOutRowA.gattmeth2 = modBr.GattMeth;
                                    repOutRowA.lcumeth1 = modAr.HotMeth;
                                    repOutRowA.lcumeth2 = modBr.HotMeth;
                                    repOutRowA.reset1 = (modAr.ResetHot == 1 ? true : false);
                                    repOutRowA.reset2 = (modBr.ResetHot == 1 ? true : false);
                                    // retfiled is built from the effective second hot date, so it
                                    // comes from 0 whenever ResetHot is not 1.
                                    repOutRowA.retfiled1 = DataUtil.IntDateToDateTime(nHOT2DTA);
                                    repOutRowA.retfiled2 = DataUtil.IntDateToDateTime(nHOT2DTB);

                                    // These record keys, with nclone/ncltwo and the module
                                    // numbers, are what the Select checks read to tell which
                                    // transcripts already have a row.
                                    repOutRowA.tr1recno = transA.TxnNo;
                                    repOutRowA.tr2recno = transB.TxnNo;
                                    repOutRowA.lexcl1 = (transA.Excluded == 1 ? true : false);
                                    repOutRowA.lexcl2 = (transB.Excluded == 1 ? true : false);
                                    repOutRowA.nclone = nCnLcA;
                                    repOutRowA.ncltwo = nCnLcB;
                                    repOutRowA.nmodno1 = transA.ModNo;
                                    repOutRowA.nmodno2 = transB.ModNo;
                                    // Both B searches required the same TxnDT, so ldatediff comes
                                    // out false on paired rows. ladjdiff and lsuspdiff compare the
                                    // adjustment and suspension dates.
                                    repOutRowA.ldatediff = (transA.TxnDT == transB.TxnDT ? false : true);
                                    repOutRowA.ladjdiff = (transA.AdjDT == transB.AdjDT ? false : true);
                                    repOutRowA.lsuspdiff = (transA.SuspDT == transB.SuspDT ? false : true);
                                    // Only paired rows receive lhot2diff and lmoddiff. That is
                                    // what later picks them out into nullTable.
                                    repOutRowA.lhot2diff = lHOT2Diff;
                                    // The current date as a short date string in the current
                                    // culture.
                                    repOutRowA.timestamp = DateTime.Now.ToShortDateString();
                                    repOutRowA.lmoddiff = lModDiff;
                                    repOutRowA.cjur1 = _ind.JurInt.JurisDef.FindByJurCD(modAr.JurCD).Abbr;
                                    repOutRowA.cjur2 = _ind.JurInt.JurisDef.FindByJurCD(modBr.JurCD).Abbr;
                                    repOutRowA.lorig = _originalTranscriptsOnly;
                                    repOutRowA.ladded1 = (transA.Added == 1 ? true : false);
                                    repOutRowA.ladded2 = (transB.Added == 1 ? true : false);
                                    repOutRowA.crelease = "7.0";

                                    rptTable.AddTransCompareRow(repOutRowA);
                                    // Stops at the first free B row with an equal amount, so each
                                    // A transcript pairs with at most one B transcript.
                                    break;
                                }
                            }
                        }
                    }
                }
                // Second pass over the same A transcripts. Any transcript whose TxnNo and module
                // are not yet in a tr1recno/nmodno1 entry had no B partner and gets an A-only row.
                foreach (dsModule.TranscriptRow transA in _fileAData.Transcript.Select("ModNo=" + modAr.ModNo + sNeedAdded, "RefNo"))
                {
                    string typeA = _ind.StaticINData.TranType.FindByTranType(transA.TranType).TypeDesc;
                    if (rptTable.Select("tr1recno=" + transA.TxnNo + " and nclone=" + nCnLcA + " and nmodno1=" + transA.ModNo).Length <= 0)
                    {
                        AnalyzeReportsData.TransCompareRow repOutRowA = rptTable.NewTransCompareRow();
                        repOutRowA.client1 = _fileNameA;
                        repOutRowA.id_no1 = modAr.IDNo;
                        repOutRowA.yearmo1 = modAr.TaxYear.ToString() + "/" + modAr.TaxMonth.ToString().PadLeft(2, '0');
                        repOutRowA.typedesc1 = _ind.StaticINData.TaxType.FindByTaxType(modAr.TaxType).sDesc + modAr.ModDesc;
                        repOutRowA.code1 = transA.TranCD;
                        repOutRowA.amount1 = transA.TxnAMT;
                        repOutRowA.ddate1 = DataUtil.IntDateToDateTime(transA.TxnDT);
                        repOutRowA.nrecord1 = transA.RefNo;
                        repOutRowA.adjdate1 = DataUtil.IntDateToDateTime(transA.AdjDT);
                        repOutRowA.suspdate1 = DataUtil.IntDateToDateTime(transA.SuspDT);
                        repOutRowA.excl_code1 = transA.ExcludeCD;
                        repOutRowA.trantype1 = typeA;
                        repOutRowA.suspcode1 = ((transA.SuspDT == 0 || transA.TranType == (int)TranTypeCD.Limit) ? 0 : transA.SuspCD);
                        repOutRowA.gattcode1 = transA.ReduceGATT;
                        repOutRowA.client2 = _fileNameB;
                        repOutRowA.id_no2 = modBr.IDNo;
                        repOutRowA.yearmo2 = modBr.TaxYear.ToString() + "/" + modBr.TaxMonth.ToString().PadLeft(2, '0');
                        repOutRowA.typedesc2 = _ind.StaticINData.TaxType.FindByTaxType(modBr.TaxType).sDesc + modBr.ModDesc;
                        // The B module's descriptive fields are still filled in, but B record
                        // fields are zeroed and B transcript fields are left unset.
                        repOutRowA.nrecord2 = 0;
                        repOutRowA.ngroup = nGroup;

                        repOutRowA.mod_status = sModStatA;
                        repOutRowA.modstat2 = sReasonStatA;
                        repOutRowA.dnetunder = DataUtil.IntDateToDateTime(modAr.NetUnderDT);
                        repOutRowA.dnetover = DataUtil.IntDateToDateTime(modAr.NetOverDT);
                        repOutRowA.gatt_date = DataUtil.IntDateToDateTime(modAr.GattDT);
                        repOutRowA.hot_date = DataUtil.IntDateToDateTime(modAr.HotDT);
                        repOutRowA.gatt_amt = modAr.GattAmount;
                        repOutRowA.hot_amt = modAr.HotAmount;
                        repOutRowA.mod_status2 = sModStatB;
                        repOutRowA.modstat22 = sReasonStatB;
                        repOutRowA.dnetunder2 = DataUtil.IntDateToDateTime(modBr.NetUnderDT);
                        repOutRowA.dnetover2 = DataUtil.IntDateToDateTime(modBr.NetOverDT);
                        repOutRowA.gatt_date2 = DataUtil.IntDateToDateTime(modBr.GattDT);
                        repOutRowA.hot_date2 = DataUtil.IntDateToDateTime(modBr.HotDT);
                        repOutRowA.gatt_amt2 = modBr.GattAmount;
                        repOutRowA.hot_amt2 = modBr.HotAmount;
                        repOutRowA.gatt_non1 = (modAr.GattOn == 1 ? true : false);
                        repOutRowA.gatt_non2 = (modBr.GattOn == 1 ? true : false);
                        repOutRowA.hot_int1 = (modAr.HotOn == 1 ? true : false);
                        repOutRowA.hot_int2 = (modBr.HotOn == 1 ? true : false);
                        repOutRowA.gattmeth1 = modAr.GattMeth;
                        repOutRowA.gattmeth2 = modBr.GattMeth;
                        repOutRowA.lcumeth1 = modAr.HotMeth;
                        repOutRowA.lcumeth2 = modBr.HotMeth;
                        repOutRowA.reset1 = (modAr.ResetHot == 1 ? true : false);
                        repOutRowA.reset2 = (modBr.ResetHot == 1 ? true : false);
                        repOutRowA.retfiled1 = DataUtil.IntDateToDateTime(nHOT2DTA);
                        repOutRowA.retfiled2 = DataUtil.IntDateToDateTime(nHOT2DTB);

                        repOutRowA.tr1recno = transA.TxnNo;
                        // tr2recno 0 is what the transaction-class filters below read as no B
                        // transcript.
                        repOutRowA.tr2recno = 0;
                        repOutRowA.lexcl1 = (transA.Excluded == 1 ? true : false);
                        repOutRowA.lexcl2 = false;
                        repOutRowA.nclone = nCnLcA;
                        repOutRowA.ncltwo = nCnLcB;
                        repOutRowA.nmodno1 = transA.ModNo;
                        repOutRowA.nmodno2 = 0;
                        // lmoddiff and lhot2diff are left unset on one-sided rows, so these rows
                        // stay out of nullTable.
                        repOutRowA.timestamp = DateTime.Now.ToShortDateString();
                        repOutRowA.cjur1 = _ind.JurInt.JurisDef.FindByJurCD(modAr.JurCD).Abbr;
                        repOutRowA.cjur2 = _ind.JurInt.JurisDef.FindByJurCD(modBr.JurCD).Abbr;
                        repOutRowA.lorig = _originalTranscriptsOnly;
                        repOutRowA.ladded1 = (transA.Added == 1 ? true : false);
                        repOutRowA.crelease = "7.0";

                        rptTable.AddTransCompareRow(repOutRowA);
                    }
                }
                // Third pass: every B transcript of the paired module that no row yet names in
                // tr2recno/nmodno2 gets a B-only row, mirroring the A-only case with tr1recno and
                // nmodno1 set to 0.
                foreach (dsModule.TranscriptRow transB in _fileBData.Transcript.Select("ModNo=" + modBr.ModNo + sNeedAdded, "RefNo"))
                {
                    string typeB = _ind.StaticINData.TranType.FindByTranType(transB.TranType).TypeDesc;
                    // The check spans rows written for earlier A modules too, so a B module
                    // compared with several A modules contributes each of its transcripts only
                    // once.
                    if (rptTable.Select("tr2recno=" + transB.TxnNo + " and ncltwo=" + nCnLcB + " and nmodno2=" + transB.ModNo).Length <= 0)
                    {
                        AnalyzeReportsData.TransCompareRow repOutRowA = rptTable.NewTransCompareRow();
                        repOutRowA.client1 = _fileNameA;
                        repOutRowA.id_no1 = modAr.IDNo;
                        repOutRowA.yearmo1 = modAr.TaxYear.ToString() + "/" + modAr.TaxMonth.ToString().PadLeft(2, '0');
                        repOutRowA.typedesc1 = _ind.StaticINData.TaxType.FindByTaxType(modAr.TaxType).sDesc + modAr.ModDesc;
                        repOutRowA.nrecord1 = 0;
                        repOutRowA.client2 = _fileNameB;
                        repOutRowA.id_no2 = modBr.IDNo;
                        repOutRowA.yearmo2 = modBr.TaxYear.ToString() + "/" + modBr.TaxMonth.ToString().PadLeft(2, '0');
                        repOutRowA.typedesc2 = _ind.StaticINData.TaxType.FindByTaxType(modBr.TaxType).sDesc + modBr.ModDesc;
                        repOutRowA.code2 = transB.TranCD;
                        repOutRowA.amount2 = transB.TxnAMT;
                        repOutRowA.ddate2 = DataUtil.IntDateToDateTime(transB.TxnDT);
                        repOutRowA.nrecord2 = transB.RefNo;
                        repOutRowA.adjdate2 = DataUtil.IntDateToDateTime(transB.AdjDT);
                        repOutRowA.suspdate2 = DataUtil.IntDateToDateTime(transB.SuspDT);
                        repOutRowA.excl_code2 = transB.ExcludeCD;
                        repOutRowA.trantype2 = typeB;
                        repOutRowA.suspcode2 = ((transB.SuspDT == 0 || transB.TranType == (int)TranTypeCD.Limit) ? 0 : transB.SuspCD);
                        repOutRowA.gattcode2 = transB.ReduceGATT;
                        repOutRowA.ngroup = nGroup;

                        repOutRowA.mod_status = sModStatA;
                        repOutRowA.modstat2 = sReasonStatA;
                        repOutRowA.dnetunder = DataUtil.IntDateToDateTime(modAr.NetUnderDT);
                        repOutRowA.dnetover = DataUtil.IntDateToDateTime(modAr.NetOverDT);
                        repOutRowA.gatt_date = DataUtil.IntDateToDateTime(modAr.GattDT);
                        repOutRowA.hot_date = DataUtil.IntDateToDateTime(modAr.HotDT);
                        repOutRowA.gatt_amt = modAr.GattAmount;
                        repOutRowA.hot_amt = modAr.HotAmount;
                        repOutRowA.mod_status2 = sModStatB;
                        repOutRowA.modstat22 = sReasonStatB;
                        repOutRowA.dnetunder2 = DataUtil.IntDateToDateTime(modBr.NetUnderDT);
                        repOutRowA.dnetover2 = DataUtil.IntDateToDateTime(modBr.NetOverDT);
                        repOutRowA.gatt_date2 = DataUtil.IntDateToDateTime(modBr.GattDT);
                        repOutRowA.hot_date2 = DataUtil.IntDateToDateTime(modBr.HotDT);
                        repOutRowA.gatt_amt2 = modBr.GattAmount;
                        repOutRowA.hot_amt2 = modBr.HotAmount;
                        repOutRowA.gatt_non1 = (modAr.GattOn == 1 ? true : false);
                        repOutRowA.gatt_non2 = (modBr.GattOn == 1 ? true : false);
                        repOutRowA.hot_int1 = (modAr.HotOn == 1 ? true : false);
                        repOutRowA.hot_int2 = (modBr.HotOn == 1 ? true : false);
                        repOutRowA.gattmeth1 = modAr.GattMeth;
                        repOutRowA.gattmeth2 = modBr.GattMeth;
                        repOutRowA.lcumeth1 = modAr.HotMeth;
                        repOutRowA.lcumeth2 = modBr.HotMeth;
                        repOutRowA.reset1 = (modAr.ResetHot == 1 ? true : false);
                        repOutRowA.reset2 = (modBr.ResetHot == 1 ? true : false);
                        repOutRowA.retfiled1 = DataUtil.IntDateToDateTime(nHOT2DTA);
                        repOutRowA.retfiled2 = DataUtil.IntDateToDateTime(nHOT2DTB);

                        repOutRowA.tr1recno = 0;
                        repOutRowA.tr2recno = transB.TxnNo;
                        repOutRowA.lexcl1 = false;
                        repOutRowA.lexcl2 = (transB.Excluded == 1 ? true : false);
                        repOutRowA.nclone = nCnLcA;
                        repOutRowA.ncltwo = nCnLcB;
                        repOutRowA.nmodno1 = 0;
                        repOutRowA.nmodno2 = transB.ModNo;
                        repOutRowA.timestamp = DateTime.Now.ToShortDateString();
                        repOutRowA.cjur1 = _ind.JurInt.JurisDef.FindByJurCD(modAr.JurCD).Abbr;
                        repOutRowA.cjur2 = _ind.JurInt.JurisDef.FindByJurCD(modBr.JurCD).Abbr;
                        repOutRowA.lorig = _originalTranscriptsOnly;
                        repOutRowA.ladded2 = (transB.Added == 1 ? true : false);
                        repOutRowA.crelease = "7.0";

                        rptTable.AddTransCompareRow(repOutRowA);
                    }
                }
            }
            // nullTable gathers rows whose lmoddiff was set, which are the paired rows. ImportRow
            // copies them, so the deletions from rptTable below leave this copy whole.
            AnalyzeReportsData.TransCompareDataTable nullTable = new AnalyzeReportsData.TransCompareDataTable();
            foreach (AnalyzeReportsData.TransCompareRow transCom in rptTable)
            {
                if (!transCom.IslmoddiffNull())
                {
                    nullTable.ImportRow(transCom);
                }
            }
            // Deferred query that runs at the foreach further down. It reads nullTable, which
            // nothing changes afterwards, so it still sees module differences whose transcript
            // rows are filtered out. A module pair appears once per paired row, ordered by A then
            // B module number.
            var mods = from repOutRow in nullTable.Where(repOutRow => repOutRow.lmoddiff == true).OrderBy(repOutRow => repOutRow.nmodno1).ThenBy(repOutRow => repOutRow.nmodno2)
                       select new
                       {
                           repOutRow.client1,
                           repOutRow.id_no1,
                           repOutRow.yearmo1,
                           repOutRow.typedesc1,
                           repOutRow.gattcode1,
                           repOutRow.client2,
                           repOutRow.id_no2,
                           repOutRow.yearmo2,
                           repOutRow.typedesc2,
                           repOutRow.gattcode2,
                           repOutRow.ngroup,
                           repOutRow.mod_status,
                           repOutRow.modstat2,
                           repOutRow.dnetunder,
                           repOutRow.dnetover,
                           repOutRow.gatt_date,
                           repOutRow.hot_date,
                           repOutRow.gatt_amt,
                           repOutRow.hot_amt,
                           repOutRow.mod_status2,
                           repOutRow.modstat22,
                           repOutRow.dnetunder2,
                           repOutRow.dnetover2,
                           repOutRow.gatt_date2,
                           repOutRow.hot_date2,
                           repOutRow.gatt_amt2,
                           repOutRow.hot_amt2,
                           repOutRow.gatt_non1,
                           repOutRow.gatt_non2,
                           repOutRow.hot_int1,
                           repOutRow.hot_int2,
                           repOutRow.gattmeth1,
                           repOutRow.gattmeth2,
                           repOutRow.lcumeth1,
                           repOutRow.lcumeth2,
                           repOutRow.reset1,
                           repOutRow.reset2,
                           repOutRow.retfiled1,
                           repOutRow.retfiled2,
                           repOutRow.nclone,
                           repOutRow.ncltwo,
                           repOutRow.nmodno1,
                           repOutRow.nmodno2,
                           repOutRow.lhot2diff,
                           repOutRow.timestamp,
                           lc1corp = (repOutRow.Islc1corpNull()) ? false : repOutRow.lc1corp,
                           lc2corp = (repOutRow.Islc2corpNull()) ? false : repOutRow.lc2corp,
                           repOutRow.lmoddiff,
                           repOutRow.cjur1,
                           repOutRow.cjur2,
                           repOutRow.lorig,
                           repOutRow.crelease
                       };
                
            // In original-only mode, a row is dropped when its codes, amounts and transaction
            // dates agree. Pairing already required equal code and date, so this removes paired
            // rows whose stored amounts are also equal.
            if (_originalTranscriptsOnly)
            {
                DataRow[] remRows = rptTable.Select("code1=code2 AND amount1=amount2 AND ddate1=ddate2");
                foreach (AnalyzeReportsData.TransCompareRow repOutRowA in remRows)
                {
                    // The rows were added and never accepted, so Delete removes them from the
                    // table at once. Later Select calls and the foreach over rptTable do not see
                    // them.
                    repOutRowA.Delete();
                }
            }
            else
            {
                // Otherwise, a row is dropped when its adjustment date, suspension date, exclusion
                // code, transaction type text, suspension code, gattcode and excluded flag all
                // agree. This leaves rows with at least one detail difference.
                DataRow[] remRows = rptTable.Select("adjdate1=adjdate2 AND suspdate1=suspdate2 AND excl_code1=excl_code2 AND trantype1=trantype2 AND suspcode1=suspcode2 AND gattcode1=gattcode2 AND lexcl1=lexcl2");
                foreach (AnalyzeReportsData.TransCompareRow repOutRowA in remRows)
                {
                    repOutRowA.Delete();
                }
            }


            // Runs only when some flag is off. Included plus interest without all-other, and all
            // three off, match no branch below, so those combinations leave the rows unchanged.
            if( !_includedTransactions || !_interestTransactions || !_allOtherTransactions)
            {
                if(_includedTransactions && !_interestTransactions && _allOtherTransactions)
                {
                    // Included and all-other without interest. Each clause treats a missing side
                    // (record number 0) as meeting the removal condition, so a one-sided row is
                    // judged on its present side. Rows are removed when every present side has a
                    // listed exclusion code.
                    DataRow[] remRows = rptTable.Select("(tr1recno=0 or excl_code1 in (101,901,902)) and (tr2recno=0 or excl_code2 in (101,901,902))");
                    foreach (AnalyzeReportsData.TransCompareRow repOutRowA in remRows)
                    {
                        repOutRowA.Delete();
                    }
                }
                else if(_includedTransactions && !_interestTransactions && !_allOtherTransactions)
                {
                    // Included only: removes rows in which every present side is excluded, keeping
                    // rows with at least one included transcript.
                    DataRow[] remRows = rptTable.Select("(tr1recno=0 or lexcl1 = true) and (tr2recno=0 or lexcl2 = true)");
                    foreach (AnalyzeReportsData.TransCompareRow repOutRowA in remRows)
                    {
                        repOutRowA.Delete();
                    }
                }
                else if(!_includedTransactions && _interestTransactions && _allOtherTransactions)
                {
                    // Interest and all-other without included: removes rows in which every present
                    // side is not excluded, keeping rows where some side is excluded.
                    DataRow[] remRows = rptTable.Select("(tr1recno=0 or lexcl1 = false) and (tr2recno=0 or lexcl2 = false)");
                    foreach (AnalyzeReportsData.TransCompareRow repOutRowA in remRows)
                    {
                        repOutRowA.Delete();
                    }
                }
                else if (!_includedTransactions && _interestTransactions  && !_allOtherTransactions)
                {
                    // Interest only: removes rows in which every present side lacks a listed
                    // exclusion code, keeping rows where some side has one.
                    DataRow[] remRows = rptTable.Select("(tr1recno=0 or excl_code1 not in (101,901,902)) and (tr2recno=0 or excl_code2 not in (101,901,902))");
                    foreach (AnalyzeReportsData.TransCompareRow repOutRowA in remRows)
                    {
                        repOutRowA.Delete();
                    }
                }
                else if (!_includedTransactions && !_interestTransactions && _allOtherTransactions)
                {
                    // This keeps rows where at least one present side is excluded with a code
                    // outside the listed set.
                    DataRow[] remRows = rptTable.Select("(tr1recno=0 or lexcl1 = false or excl_code1 in (101,901,902)) and (tr2recno=0 or lexcl2 = false or excl_code2 in (101,901,902))");
                    foreach (AnalyzeReportsData.TransCompareRow repOutRowA in remRows)
                    {
                        repOutRowA.Delete();
                    }
                }
            }

            // Module-level rows: a module pair with differing settings and no row left under
            // either module number gets one row holding only module data, so the difference still
            // shows.
            foreach (var mod in mods)
            {
                // Select skips the rows deleted above. Once the first row for a pair is added, it
                // matches this filter, so later query entries for the same pair add nothing.
                DataRow[] resRow = rptTable.Select("nmodno1 = " + mod.nmodno1 + " or nmodno2 = " + mod.nmodno2);
                if (resRow.Length == 0)
                {
                    // Transcript fields and record keys stay unset on this row; only module data,
                    // side numbers and labels are filled in.
                    AnalyzeReportsData.TransCompareRow repOutRowA = rptTable.NewTransCompareRow();
                    repOutRowA.client1 = mod.client1;
                    repOutRowA.id_no1 = mod.id_no1;
                    repOutRowA.yearmo1 = mod.yearmo1;
                    repOutRowA.typedesc1 = mod.typedesc1;
                    repOutRowA.gattcode1 = mod.gattcode1;
                    repOutRowA.client2 = mod.client2;
                    repOutRowA.id_no2 = mod.id_no2;
                    repOutRowA.yearmo2 = mod.yearmo2;
                    repOutRowA.typedesc2 = mod.typedesc2;
                    repOutRowA.gattcode2 = mod.gattcode2;
                    repOutRowA.ngroup = mod.ngroup;

                    repOutRowA.mod_status = mod.mod_status;
                    repOutRowA.modstat2 = mod.modstat2;
                    repOutRowA.dnetunder = mod.dnetunder;
                    repOutRowA.dnetover = mod.dnetover;
                    repOutRowA.gatt_date = mod.gatt_date;
                    repOutRowA.hot_date = mod.hot_date;
                    repOutRowA.gatt_amt = mod.gatt_amt;
                    repOutRowA.hot_amt = mod.hot_amt;
                    repOutRowA.mod_status2 = mod.mod_status2;
                    repOutRowA.modstat22 = mod.modstat22;
                    repOutRowA.dnetunder2 = mod.dnetunder2;
                    repOutRowA.dnetover2 = mod.dnetover2;
                    repOutRowA.gatt_date2 = mod.gatt_date2;
                    repOutRowA.hot_date2 = mod.hot_date2;
                    repOutRowA.gatt_amt2 = mod.gatt_amt2;
                    repOutRowA.hot_amt2 = mod.hot_amt2;
                    repOutRowA.gatt_non1 = mod.gatt_non1;
                    repOutRowA.gatt_non2 = mod.gatt_non2;
                    repOutRowA.hot_int1 = mod.hot_int1;
                    repOutRowA.hot_int2 = mod.hot_int2;
                    repOutRowA.gattmeth1 = mod.gattmeth1;
                    repOutRowA.gattmeth2 = mod.gattmeth2;
                    repOutRowA.lcumeth1 = mod.lcumeth1;
                    repOutRowA.lcumeth2 = mod.lcumeth2;
                    repOutRowA.reset1 = mod.reset1;
                    repOutRowA.reset2 = mod.reset2;
                    repOutRowA.retfiled1 = mod.retfiled1;
                    repOutRowA.retfiled2 = mod.retfiled2;

                    repOutRowA.nclone = mod.nclone;
                    repOutRowA.ncltwo = mod.ncltwo;
                    repOutRowA.nmodno1 = mod.nmodno1;
                    repOutRowA.nmodno2 = mod.nmodno2;
                    repOutRowA.lhot2diff = mod.lhot2diff;
                    repOutRowA.timestamp = DateTime.Now.ToShortDateString();
                    repOutRowA.lmoddiff = mod.lmoddiff;
                    repOutRowA.cjur1 = mod.cjur1;
                    repOutRowA.cjur2 = mod.cjur2;
                    repOutRowA.lorig = _originalTranscriptsOnly;
                    repOutRowA.crelease = "7.0";

                    rptTable.AddTransCompareRow(repOutRowA);
                }
            }

            // Any date that converted to DateTime.MinValue is set to null, so the report shows an
            // empty field. Columns never filled, such as the missing side of one-sided rows, are
            // already null and skipped by the Is...Null checks.
            foreach (AnalyzeReportsData.TransCompareRow repOutRowA in rptTable)
            {
                if (!repOutRowA.Isddate1Null() && repOutRowA.ddate1 == DateTime.MinValue)
                {
                    repOutRowA.Setddate1Null();
                }
                if (!repOutRowA.Isadjdate1Null() && repOutRowA.adjdate1 == DateTime.MinValue)
                {
                    repOutRowA.Setadjdate1Null();
                }
                if (!repOutRowA.Issuspdate1Null() && repOutRowA.suspdate1 == DateTime.MinValue)
                {
                    repOutRowA.Setsuspdate1Null();
                }
                if (!repOutRowA.Isddate2Null() && repOutRowA.ddate2 == DateTime.MinValue)
                {
                    repOutRowA.Setddate2Null();
                }
                if (!repOutRowA.Isadjdate2Null() && repOutRowA.adjdate2 == DateTime.MinValue)
                {
                    repOutRowA.Setadjdate2Null();
                }
                if (!repOutRowA.Issuspdate2Null() && repOutRowA.suspdate2 == DateTime.MinValue)
                {
                    repOutRowA.Setsuspdate2Null();
                }
                if (!repOutRowA.IsdnetunderNull() && repOutRowA.dnetunder == DateTime.MinValue)
                {
                    repOutRowA.SetdnetunderNull();
                }
                if (!repOutRowA.IsdnetoverNull() && repOutRowA.dnetover == DateTime.MinValue)
                {
                    repOutRowA.SetdnetoverNull();
                }
                if (!repOutRowA.Isgatt_dateNull() && repOutRowA.gatt_date == DateTime.MinValue)
                {
                    repOutRowA.Setgatt_dateNull();
                }
                if (!repOutRowA.Ishot_dateNull() && repOutRowA.hot_date == DateTime.MinValue)
                {
                    repOutRowA.Sethot_dateNull();
                }
                if (!repOutRowA.Isdnetunder2Null() && repOutRowA.dnetunder2 == DateTime.MinValue)
                {
                    repOutRowA.Setdnetunder2Null();
                }
                if (!repOutRowA.Isdnetover2Null() && repOutRowA.dnetover2 == DateTime.MinValue)
                {
                    repOutRowA.Setdnetover2Null();
                }
                if (!repOutRowA.Isgatt_date2Null() && repOutRowA.gatt_date2 == DateTime.MinValue)
                {
                    repOutRowA.Setgatt_date2Null();
                }
                if (!repOutRowA.Ishot_date2Null() && repOutRowA.hot_date2 == DateTime.MinValue)
                {
                    repOutRowA.Sethot_date2Null();
                }
                if (!repOutRowA.Isretfiled1Null() && repOutRowA.retfiled1 == DateTime.MinValue)
                {
                    repOutRowA.Setretfiled1Null();
                }
                if (!repOutRowA.Isretfiled2Null() && repOutRowA.retfiled2 == DateTime.MinValue)
                {
                    repOutRowA.Setretfiled2Null();
                }
            }
            // Marks every remaining row unchanged before the copy is taken.
            rptTable.AcceptChanges();
            // Copy returns a new table with the same schema and rows. RptLink is added to the copy
            // only.
            DataTable dtRep = rptTable.Copy();
            dtRep.Columns.Add("RptLink", typeof(int));

            foreach (DataRow dr in dtRep.Rows)
            {
                // Every row links to report 1, matching the table name set below.
                dr["RptLink"] = 1;
            }

            dtRep.TableName = "1";
            return dtRep;
        }
        // create table not run
        private void TableCreateNotRun()
        {
        }
    }
}
