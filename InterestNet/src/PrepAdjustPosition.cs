/*
 * Builds the adjusted-position report table for one module. PrepartData calls LoadReportTable,
 * which takes run results and netting moves from the controls object, choosing the tables by the
 * netting and consolidation switches. It takes module and transcript rows from the source that
 * matches the runtime type of Caller. Section 1 and 2 pairing rows come from moves and
 * cross-referenced transcript entries and are sorted first. Section 3 interest lines come from run
 * results grouped by date and description, then everything is numbered and sorted into one
 * DataTable. ModNo, the switches and Caller must be set before PrepartData; headers,
 * ConsolidateError and dtDet are read after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DMICustomMessageBox;
using InterestNetSingleton;
using System.Linq;
using TypedDataSets;
using System.Xml.Serialization;


namespace InterestNet
{
    /// <summary>
    /// One instance serves one report build: the writable properties carry the inputs in, and the
    /// read-only properties hand back the two section headers, the consolidation flag and the
    /// finished table once PrepartData has run. Dispose releases nothing and only marks the object
    /// as disposed.
    /// </summary>
    public class PrepAdjustPosition : IDisposable
    {
        /// <summary>
        /// Final report table produced by LoadReportTable; it is null before PrepartData runs and
        /// also null when the build found no rows.
        /// </summary>
        private System.Data.DataTable _rptDet;
        /// <summary>
        /// Module being reported on; it appears in every ModNo filter, in the RunSet filter on run
        /// results and in every module and transcript lookup below.
        /// </summary>
        private int _modNo;
        private int _jurCD;
        /// <summary>
        /// Source of run outputs, summary test results, module and transcript tables, and of the
        /// main form used as owner of the no-data message.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Shared singleton whose static data supplies the tax type, report bucket, report code and
        /// fact description lookups used throughout the build.
        /// </summary>
        private IntNetAppObj _ind;
        /// <summary>
        /// Working copy of the run results picked by the netting and consolidation switches; it is
        /// recreated at the start of every build so earlier results are not mixed in.
        /// </summary>
        private TypedDataSets.RunCompsOut.TranResDataTable _tranRes;
        /// <summary>
        /// Working copy of the netting moves; it stays empty when netting is off, and the
        /// move-based blocks are skipped in that case anyway.
        /// </summary>
        private TypedDataSets.RunCompsOut.Moves9DataTable _moves;
        private bool _lcu;
        private bool _gatt;
        /// <summary>
        /// When false, the plain TranRes table is used and both move-based row blocks are skipped,
        /// leaving only transcript-based rows in sections 1 and 2.
        /// </summary>
        private bool _nettingOn;
        /// <summary>
        /// Only consulted when netting is on: true picks TranRes10 and Moves10 and runs the summary
        /// test check, false picks TranRes9 and Moves9.
        /// </summary>
        private bool _consolidateOn;
        /// <summary>
        /// Set true during a consolidated build when a summary test fails the check; nothing in
        /// this class sets it back to false, so on a reused instance it stays true.
        /// </summary>
        private bool _consolidateError;
        /// <summary>
        /// Only the runtime type matters here: QuickCalcCtrl and EasyInterestTransCtrl each select
        /// their own module and transcript tables, and anything else, including null, falls back to
        /// the main module tables.
        /// </summary>
        private Control _caller;
        /// <summary>
        /// Section headers built from the module's ID, tax year and month and tax type text; both
        /// are null until a build has run.
        /// </summary>
        private string _sect1_hdr;
        private string _sect2_hdr;





        /// <summary>
        /// Only stores the controls object and takes the shared singleton; all other inputs arrive
        /// through properties and must be set before PrepartData is called.
        /// </summary>
        public PrepAdjustPosition(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = IntNetAppObj.Instance;
        }// Ctor






        #region IDisposable Members


        /// <summary>
        /// Runs the shared clean-up path with disposing set to true; there are no managed or
        /// unmanaged resources held, so this only flips the disposed flag.
        /// </summary>
        public void Dispose()
        {
            // do not change this code.. Put clean-up code in 'Dispose(bool disposing)' method
            Dispose(true);
            // Stops the finalizer from running later for an object that has already been disposed
            // explicitly.
            GC.SuppressFinalize(this);
        }



        /// <summary>
        /// Guards Dispose(bool) so that repeated calls from Dispose and from the finalizer do
        /// nothing after the first one.
        /// </summary>
        private bool disposed = false;
        void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // do not change this code.. Put clean-up code here
                disposed = true;
            }
        }// Dispose(bool disposing)


        #endregion IDisposable Members

        /// <summary>
        /// Finalizer path: calls the clean-up method with disposing set to false, which with no
        /// resources held only sets the flag.
        /// </summary>
        ~PrepAdjustPosition()
        {
            Dispose(false);
        }






        #region Properties

        public bool Lcu
        {
            set { _lcu = value; }
            get { return _lcu; }
        }// Lcu


        public bool Gatt
        {
            get { return _gatt; }
            set { _gatt = value; }
        }// Gatt


        /// <summary>
        /// Module number to report; it must match a module row in the caller's module table for the
        /// headers, and the hiatus step needs that row.
        /// </summary>
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }// ModNo


        public int JurCD
        {
            get { return _jurCD; }
            set { _jurCD = value; }
        }// JurCD


        /// <summary>
        /// Switches move-based rows on or off and, together with ConsolidateOn, picks which run
        /// result and move tables are copied.
        /// </summary>
        public bool NettingOn
        {
            get { return _nettingOn; }
            set { _nettingOn = value; }
        }// NettingOn



        /// <summary>
        /// Has effect only when NettingOn is true; see the source selection at the start of
        /// LoadReportTable.
        /// </summary>
        public bool ConsolidateOn
        {
            get { return _consolidateOn; }
            set { _consolidateOn = value; }
        }// ConsolidateOn



        /// <summary>
        /// Set by the hosting control so the build reads module and transcript rows from that
        /// control's tables.
        /// </summary>
        public Control Caller
        {
            get { return _caller; }
            set { _caller = value; }
        }// Caller



        #endregion Properties




        #region public read only


        /// <summary>
        /// True when a consolidated build found at least one summary test result other than "pass"
        /// or "xcon"; always false for builds without both switches on, unless set by an earlier
        /// build.
        /// </summary>
        public bool ConsolidateError
        {
            get { return _consolidateError; }
        }// ConsolidateError


        /// <summary>
        /// Header text for the offsets section, filled by LoadReportTable; it holds error text
        /// parts when the module row was not found.
        /// </summary>
        public string Sect1_Hdr
        {
            get { return _sect1_hdr; }
        }// Sect1_Hdr


        /// <summary>
        /// Header text for the equalization section, built from the same ID, period and tax type
        /// parts as the first header.
        /// </summary>
        public string Sect2_Hdr
        {
            get { return _sect2_hdr; }
        }// Sect2_Hdr


        /// <summary>
        /// Report table from the last successful build, with RptLink added and empty dates turned
        /// into DBNull; null after a build that found no rows.
        /// </summary>
        public DataTable dtDet
        {
            get { return _rptDet; }
        }// dtDet



        #endregion public read only











        #region Public functions

        /// <summary>
        /// Main interface to class, called by analyze report window
        /// </summary>
        public bool PrepartData()
        {
            // LoadReportTable has already shown the no-data message when it returns null, so a
            // false result here only tells the caller not to show the report.
            _rptDet = LoadReportTable();
            if (_rptDet == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }// PrepartData()

        #endregion Public functions






        #region Private functions

        /// <summary>
        /// Turns an 8-digit yyyyMMdd integer into MMddyy as an integer: 20210309 becomes "03" +
        /// "09" + "21", which converts to 30921 because the leading zero of the month is lost. Any
        /// value whose text is not 8 characters long, including 0, gives 0.
        /// </summary>
        private Int32 DateFormater(Int32 gDate)
        {
            if (gDate.ToString().Length == 8)
            {
                // The pieces are taken as month (characters 4-5), day (6-7) and the last two
                // digits of the year (2-3); PadLeft never changes a two-character substring.
                string temp = gDate.ToString().Substring(4, 2).PadLeft(2, '0') + gDate.ToString().Substring(6, 2).PadLeft(2, '0') + gDate.ToString().Substring(2, 2).PadLeft(2, '0');
                return Convert.ToInt32(temp);
            }
            else
            {
                return 0;
            }
        }// DateFormater


        /// <summary>
        /// preps by calling functions and stores results in data table
        /// </summary>
        private DataTable LoadReportTable()
        {
            // New empty typed tables on every build; Merge then copies the chosen source rows in,
            // so later filtering and Select calls work on these copies.
            _tranRes = new TypedDataSets.RunCompsOut.TranResDataTable();
            _moves = new TypedDataSets.RunCompsOut.Moves9DataTable();
            // Netting off uses TranRes alone; netting on without consolidation uses TranRes9 and
            // Moves9; both on uses TranRes10 and Moves10.
            if (!_nettingOn)
            {
                _tranRes.Merge(_IC.RunCompsOut.TranRes);
            }
            else if (_nettingOn && !_consolidateOn)
            {
                _tranRes.Merge(_IC.RunCompsOut.TranRes9);
                _moves.Merge(_IC.RunCompsOut.Moves9);
            }
            else
            {
                _tranRes.Merge(_IC.RunCompsOut.TranRes10);
                _moves.Merge(_IC.RunCompsOut.Moves10);

                // Stops at the first result that is neither "pass" nor "xcon"; the comparison is
                // case-sensitive, so any other spelling counts as a failure.
                foreach (TypedDataSets.RunCompsPrimaryOut.SumTestOutRow sumTest in _IC.RunCompsPrimaryOut.SumTestOut)
                {
                    if (sumTest.PassFail != "pass" && sumTest.PassFail != "xcon")
                    {
                        _consolidateError = true;
                        break;
                    }
                }
            }


            // Period table for this module, one row per ModInfo entry, used later to decide for a
            // given date and uo_flag side whether compounding applies and which description to
            // print.
            TypedDataSets.AnalyzeReportsData.ActSumModInfoDataTable _modInfoData = new TypedDataSets.AnalyzeReportsData.ActSumModInfoDataTable();
            
            // Rows are taken in the order Select returns them, and the end-date step below depends
            // on that order.
            foreach (DataRow row in _IC.RunCompsOut.ModInfo.Select("ModNo=" + _modNo))
            {
                TypedDataSets.RunCompsOut.ModInfoRow mirow = (TypedDataSets.RunCompsOut.ModInfoRow)row;
                TypedDataSets.AnalyzeReportsData.ActSumModInfoRow newRow = _modInfoData.NewActSumModInfoRow();
                newRow.ModNo = mirow.ModNo;
                // Each period starts at the ModInfo compound date; the end date is left null here
                // and filled in by the next loop.
                newRow.startdate = DataUtil.IntDateToDateTime(mirow.CompoundDT);
                newRow.SetenddateNull();
                // Ccode 1 or 2 gives uo_flag 1 and anything else gives 2; compFlag is true for
                // Ccode 1 or 3. For example Ccode 3 gives uo_flag 2 with compFlag true, and Ccode
                // 2 gives uo_flag 1 with compFlag false.
                newRow.uo_flag = (InList(mirow.Ccode, new int[] { 1, 2 })) ? 1 : 2;
                newRow.compFlag = InList(mirow.Ccode, new int[] { 1, 3 });                
                _modInfoData.AddActSumModInfoRow(newRow);
            }

            // Each period ends the day before the next row starts when that next row has the same
            // uo_flag; otherwise it runs to 31 Dec 2099. With rows A (flag 1, from 1 Jan), B (flag
            // 1, from 1 Mar) and C (flag 2, from 1 Apr), A ends on the last day of February while
            // B and C end in 2099.
            for (int i = 0; i < _modInfoData.Count(); i++)
            {
                int uoFlagThis = _modInfoData[i].uo_flag;
                // For the last row the next flag defaults to its own flag, and the date check
                // below still sends it to 2099 because i + 1 equals the count.
                int uoFlagNext = i + 1 < _modInfoData.Count() ? _modInfoData[i + 1].uo_flag : _modInfoData[i].uo_flag;                
                DateTime newDt = i + 1 == _modInfoData.Count() || uoFlagThis != uoFlagNext ? new DateTime(2099, 12, 31) : _modInfoData[i+1].startdate.AddDays(-1);
                _modInfoData[i].enddate = newDt;
            }
            

                        
            // Header and cross-reference values for the module itself; they keep these empty
            // defaults or take error text when no module row is found.
            string idNo = "";
            string taxYrMo = "";
            string modDesc = "";
            string taxTypeTime = "";

            TypedDataSets.dsModule.ModuleRow modRow = null;

            // The same caller-type dispatch is repeated for transcripts later, so module and
            // transcript rows always come from the same source.
            if (_caller is QuickCalcCtrl)
            {
                modRow = _IC.QuickCalc.QCModule.FindByModNo(_modNo);
            }
            else if (_caller is EasyInterestTransCtrl)
            {
                modRow = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo);
            }
            else
            {
                modRow = _IC.DMIModule.Module.FindByModNo(_modNo);
            }

            if (modRow != null)
            {
                idNo = modRow.IDNo;
                // TaxMonth is padded to two digits, so year 2021 and month 3 give "2021/03"; later
                // code reads the year from characters 0-3 and the month from 5-6 of this text.
                taxYrMo = modRow.TaxYear + "/" + modRow.TaxMonth.ToString().PadLeft(2, '0');
                modDesc = modRow.ModDesc;
                TypedDataSets.StaticINData.TaxTypeRow ttrow = _ind.StaticINData.TaxType.FindByTaxType(modRow.TaxType);
                if (ttrow != null)
                {
                    // Tax type short description, with the module description appended after " - "
                    // only when the module has one.
                    taxTypeTime = ttrow.sDesc + (modDesc.Length == 0 ? "" : " - " + modDesc);
                }
                else
                {
                    taxTypeTime = "Error in Tax Type" + (modDesc.Length == 0 ? "" : " - " + modDesc);
                }
            }
            else
            {
                // "0000/00" keeps the later Substring parsing of taxYrMo valid, giving a module
                // date of 0 on the transcript rows.
                idNo = "Error in ID Number";
                taxYrMo = "0000/00";
                modDesc = "Ërror in Tax Type";
            }

            // Both headers share the same ID, period and tax type text and differ only in their
            // leading words.
            _sect1_hdr = "Offsets that affect  " + idNo + " " + taxYrMo + " " + taxTypeTime + " Tax Module";
            _sect2_hdr = "Equalization that affect " + idNo + " " + taxYrMo + " " + taxTypeTime + " Tax Module";

            // cc runs across both sections and is stored as SubSort, the last sort key, so rows
            // that tie on every other key keep the order in which they were built.
            Int32 cc = 1;
            // _rptData collects the section 1 and 2 pairing rows and finally all rows; _rptData8
            // collects the section 3 interest lines before they are sorted and copied across.
            TypedDataSets.AnalyzeReportsData.AdjPosFinalDataTable _rptData = new TypedDataSets.AnalyzeReportsData.AdjPosFinalDataTable();
            TypedDataSets.AnalyzeReportsData.AdjPosTemp8DataTable _rptData8 = new TypedDataSets.AnalyzeReportsData.AdjPosTemp8DataTable();
            #region offsets

            // Preps section 1 of report Offsets that effect module...
            if (_nettingOn)
            {
                // Collects the distinct move groups that touch this module with move type 5 or 10;
                // each group is then printed once, whichever of its legs matched.
                List<int> moveIDSec1 = new List<int>();
                foreach (DataRow rowSec1 in _moves.Select("MoveType in (5,10) and ModNo=" + _modNo))
                {
                    TypedDataSets.RunCompsOut.Moves9Row moverow = (TypedDataSets.RunCompsOut.Moves9Row)rowSec1;
                    // The integer part of MoveID identifies the group and the fraction the leg, so
                    // 7.001 and 7.002 both give group 7, and the list keeps each group only once.
                    int iMID = (int)Math.Truncate(moverow.MoveID);
                    if (!moveIDSec1.Contains(iMID))
                    {
                        moveIDSec1.Add(iMID);
                    }

                }//foreach (...)
                // Sorting by group number makes cc, and so SubSort, follow the group order.
                moveIDSec1.Sort();
                foreach (var mids in moveIDSec1)
                {
                    // The first leg (group + .001) supplies side 1; its module row comes from the
                    // QuickCalc table for a QuickCalcCtrl caller and from the main module table
                    // for every other caller.
                    TypedDataSets.RunCompsOut.Moves9Row moves1 = (TypedDataSets.RunCompsOut.Moves9Row)_moves.Select("MoveID=" + (mids + .001))[0];
                    TypedDataSets.dsModule.ModuleRow drModRow = null;

                    if (_caller is QuickCalcCtrl)
                    {
                        drModRow = _IC.QuickCalc.QCModule.FindByModNo(moves1.ModNo);
                    }
                    else
                    {
                        drModRow = _IC.DMIModule.Module.FindByModNo(moves1.ModNo);
                    }

                    // Module date is year * 100 + month, so tax year 2021 and month 3 give 202103.
                    int modDate1 = drModRow.TaxYear * 100 + drModRow.TaxMonth;
                    String tranDesc1 = DataUtil.TranCodeFiter(moves1.TranCD).sDesc;
                    // Amounts are shown without sign on both sides of a move row.
                    Double amount1 = Math.Abs(moves1.Amount);
                    // The integer begin and end dates use the MMddyy form from DateFormater, while
                    // bd1 and ed1 keep full DateTime values for sorting and display.
                    Int32 beginDate1 = DateFormater(moves1.BlkDT);
                    Int32 endDate1 = DateFormater(moves1.AdjDT);
                    DateTime bd1 = DataUtil.IntDateToDateTime(moves1.BlkDT);
                    DateTime ed1 = DataUtil.IntDateToDateTime(moves1.AdjDT);
                    String xRefID1 = drModRow.IDNo;
                    Int32 xRefDate1 = modDate1;
                    String modDesc1 = drModRow.ModDesc;
                    String xTaxType1 = _ind.StaticINData.TaxType.FindByTaxType(drModRow.TaxType).sDesc;
                    
                    // The second leg (group + .002) always reads its module from the main module
                    // table, whatever the caller type.
                    TypedDataSets.RunCompsOut.Moves9Row moves2 = (TypedDataSets.RunCompsOut.Moves9Row)_moves.Select("MoveID=" + (mids + .002))[0];
                    TypedDataSets.dsModule.ModuleRow xrModRow = _IC.DMIModule.Module.FindByModNo(moves2.ModNo);
                    Int32 modDate2 = xrModRow.TaxYear * 100 + xrModRow.TaxMonth;
                    String tranDesc2 = DataUtil.TranCodeFiter(moves2.TranCD).sDesc;
                    Double amount2 = Math.Abs(moves2.Amount);
                    Int32 beginDate2 = DateFormater(moves2.BlkDT);
                    Int32 endDate2 = DateFormater(moves2.AdjDT);
                    DateTime bd2 = DataUtil.IntDateToDateTime(moves2.BlkDT);
                    DateTime ed2 = DataUtil.IntDateToDateTime(moves2.AdjDT);
                    String xRefID2 = xrModRow.IDNo;
                    Int32 xRefDate2 = modDate2;
                    String modDesc2 = xrModRow.ModDesc;
                    String xTaxType2 = _ind.StaticINData.TaxType.FindByTaxType(xrModRow.TaxType).sDesc;
                    
                    // Each side's cross-reference columns describe the other side: XRefID1,
                    // XRefDate1, XTaxType1 and XrModDesc1 come from leg 2, and the matching ...2
                    // columns come from leg 1.
                    TypedDataSets.AnalyzeReportsData.AdjPosFinalRow _AdjPosRow = _rptData.NewAdjPosFinalRow();
                    _AdjPosRow.ModDate1 = modDate1;
                    _AdjPosRow.TransDesc1 = tranDesc1;
                    _AdjPosRow.Amount1 = amount1;
                    _AdjPosRow.BeginDate1 = beginDate1;
                    _AdjPosRow.EndDate1 = endDate1;
                    _AdjPosRow.XRefID1 = xRefID2;
                    _AdjPosRow.XRefDate1 = xRefDate2;
                    _AdjPosRow.XTaxType1 = xTaxType2;
                    _AdjPosRow.ModDate2 = modDate2;
                    _AdjPosRow.TranDesc2 = tranDesc2;
                    _AdjPosRow.Amount2 = amount2;
                    _AdjPosRow.BeginDate2 = beginDate2;
                    _AdjPosRow.EndDate2 = endDate2;
                    _AdjPosRow.XRefID2 = xRefID1;
                    _AdjPosRow.XRefDate2 = xRefDate1;
                    _AdjPosRow.XTaxType2 = xTaxType1;
                    _AdjPosRow.RDesc = "";
                    _AdjPosRow.IntBal = 0;
                    _AdjPosRow.FromDate = 0;
                    _AdjPosRow.ToDate = 0;
                    // Section 1 rows with Added 2 sort after the Added 1 transcript rows built
                    // below in the final ordering.
                    _AdjPosRow.Section = 1;
                    _AdjPosRow.RecNo = 0;
                    _AdjPosRow.Added = 2;  // not technically correct.. doing it so I can sort correctly below
                    // PrintLine 1 marks a row to be printed; only the first row of a three-leg
                    // equalization group below gets 0.
                    _AdjPosRow.PrintLine = 1;
                    _AdjPosRow.SubSort = cc;
                    _AdjPosRow.DateBegin1 = bd1;
                    _AdjPosRow.DateEnd1 = ed1;
                    _AdjPosRow.DateBegin2 = bd2;
                    _AdjPosRow.DateEnd2 = ed2;
                    _AdjPosRow.XrModDesc1 = modDesc2;
                    _AdjPosRow.XrModDesc2 = modDesc1;
                    // XModDescInt is 0 only when neither module has a description, and 1 when at
                    // least one does.
                    _AdjPosRow.XModDescInt = (modDesc2.Length == 0 && modDesc1.Length == 0) ? 0 : 1;
                    _rptData.AddAdjPosFinalRow(_AdjPosRow);
                    cc++;
                }// foreach (moveIDSec1)
            }// _nettingOn



            // Copies this module's transcript rows from the caller's source into one local table,
            // so the filters below and the same-module cross-reference lookup work the same for
            // every caller.
            TypedDataSets.dsModule.TranscriptDataTable _transDecJR = new TypedDataSets.dsModule.TranscriptDataTable();
            if (_caller is QuickCalcCtrl)
            {
                foreach (DataRow row in _IC.QuickCalc.QCTranscripts.Select("ModNo=" + _modNo))
                {
                    TypedDataSets.dsModule.TranscriptRow tranrow = (TypedDataSets.dsModule.TranscriptRow)row;
                    // ImportRow copies the row with its values into the local table, leaving the
                    // source table unchanged.
                    _transDecJR.ImportRow(tranrow);
                }
            }
            else if (_caller is EasyInterestTransCtrl)
            {
                foreach (DataRow row in _IC.EasyInterestTrans.CalcTrans.Select("ModNo=" + _modNo))
                {
                    TypedDataSets.dsModule.TranscriptRow tranrow = (TypedDataSets.dsModule.TranscriptRow)row;
                    _transDecJR.ImportRow(tranrow);
                }
            }
            else
            {
                foreach (DataRow row in _IC.DMIModule.Transcript.Select("ModNo=" + _modNo))
                {
                    TypedDataSets.dsModule.TranscriptRow tranrow = (TypedDataSets.dsModule.TranscriptRow)row;
                    _transDecJR.ImportRow(tranrow);
                }
            }

            
            //Transcript override date and JRs
            foreach (DataRow row in _transDecJR.Select("TranCD in (1700,1705) and Excluded=0"))
            {
                // Each transcript row with code 1700 or 1705 that is not excluded becomes one
                // Section 2 row with Added 1, so these rows sort ahead of every move-based row.
                TypedDataSets.dsModule.TranscriptRow dmiXrow = (TypedDataSets.dsModule.TranscriptRow)row;

                // Rebuilds the module date from the header text: "2021/03" gives 2021 * 100 + 3 =
                // 202103, and the fallback "0000/00" gives 0.
                int modDate1 = Convert.ToInt32(taxYrMo.Substring(0, 4)) * 100 + Convert.ToInt32(taxYrMo.Substring(5, 2));
                String tranDesc1 = DataUtil.TranCodeFiter(dmiXrow.TranCD).sDesc;
                // Side 1 uses the transcript's suspension and adjustment dates where the move rows
                // used the block and adjustment dates.
                Double amount1 = Math.Abs(dmiXrow.TxnAMT);
                Int32 beginDate1 = DateFormater(dmiXrow.SuspDT);
                Int32 endDate1 = DateFormater(dmiXrow.AdjDT);
                DateTime bd1 = DataUtil.IntDateToDateTime(dmiXrow.SuspDT);
                DateTime ed1 = DataUtil.IntDateToDateTime(dmiXrow.AdjDT);
                String xRefID1 = idNo;
                Int32 xRefDate1 = modDate1;
                String xrModDesc1 = modDesc;
                String xTaxType1 = taxTypeTime;

                // Side 2's module date comes from the cross-reference year and month stored on the
                // transcript row, whether or not the referenced module still exists.
                Int32 modDate2 = dmiXrow.XrefYR * 100 + dmiXrow.XrefMO;
                Int32 xRefDate2 = modDate2;
                String xRefID2 = dmiXrow.XrefTaxID;
                // An unknown cross-reference tax type gives an empty description here instead of a
                // lookup result.
                String xTaxType2 = _ind.StaticINData.TaxType.FindByTaxType(dmiXrow.XrefTaxType) != null ? _ind.StaticINData.TaxType.FindByTaxType(dmiXrow.XrefTaxType).sDesc : string.Empty;
                String xrModDesc2 = dmiXrow.XrefModDesc;

                String tranDesc2;
                Double amount2;
                Int32 beginDate2;
                Int32 endDate2;
                DateTime bd2;
                DateTime ed2;

                TypedDataSets.dsModule.ModuleRow fnd = null;
                // Single quotes in the ID and description are doubled because the filter is a
                // DataTable expression; an ID a'b is written as 'a''b'. Only the first matching
                // module is used.
                string fndFilter = "IDNo='" + dmiXrow.XrefTaxID.Replace("'", "''") + "' and TaxType=" + dmiXrow.XrefTaxType + " and TaxYear=" + dmiXrow.XrefYR + " and TaxMonth=" + dmiXrow.XrefMO + " and ModDesc='" + dmiXrow.XrefModDesc.Replace("'", "''") + "'";
                if (_IC.DMIModule.Module.Select(fndFilter).Length > 0)
                {
                    fnd = (TypedDataSets.dsModule.ModuleRow)_IC.DMIModule.Module.Select(fndFilter)[0];
                }


                // Side 2 is filled from the referenced module's transcript when it can be found;
                // the two fallback branches below leave the same zero and MinValue placeholders
                // with a different description.
                if (fnd != null)
                {
                    TypedDataSets.dsModule.TranscriptDataTable modTransDT = new TypedDataSets.dsModule.TranscriptDataTable();
                    bool resBool = false;
                    // When the cross-reference points back at this module, the local copy already
                    // holds its transcript, so it is reused instead of being read again.
                    if (fnd.ModNo == _modNo)
                    {
                        resBool = true;
                        foreach (TypedDataSets.dsModule.TranscriptRow transrow in _transDecJR)
                        {
                            modTransDT.ImportRow(transrow);
                        }
                    }
                    else
                    {
                        // For another module, its transcript is read from the same caller-specific
                        // source used for this module.
                        if (_caller is QuickCalcCtrl)
                        {
                            foreach (DataRow modChk in _IC.QuickCalc.QCTranscripts.Select("ModNo=" + fnd.ModNo))
                            {
                                TypedDataSets.dsModule.TranscriptRow tranrow = (TypedDataSets.dsModule.TranscriptRow)modChk;
                                modTransDT.ImportRow(tranrow);
                            }
                        }
                        else if (_caller is EasyInterestTransCtrl)
                        {
                            foreach (DataRow modChk in _IC.EasyInterestTrans.CalcTrans.Select("ModNo=" + fnd.ModNo))
                            {
                                TypedDataSets.dsModule.TranscriptRow tranrow = (TypedDataSets.dsModule.TranscriptRow)modChk;
                                modTransDT.ImportRow(tranrow);
                            }
                        }
                        else
                        {
                            foreach (DataRow modChk in _IC.DMIModule.Transcript.Select("ModNo=" + fnd.ModNo))
                            {
                                TypedDataSets.dsModule.TranscriptRow tranrow = (TypedDataSets.dsModule.TranscriptRow)modChk;
                                modTransDT.ImportRow(tranrow);
                            }
                        }
                        // A referenced module with no transcript rows is reported as "Module
                        // Missing", the same as a module that was not found.
                        if (modTransDT.Count() > 0)
                        {
                            resBool = true;
                        }
                    }

                    if (resBool)
                    {
                        // The referenced transaction is found by module number and the transaction
                        // number stored on the cross-referencing row.
                        TypedDataSets.dsModule.TranscriptRow xrow = modTransDT.FindByModNoTxnNo(fnd.ModNo, dmiXrow.XrefTxnNo);
                        if (xrow != null)
                        {
                            tranDesc2 = DataUtil.TranCodeFiter(xrow.TranCD).sDesc;
                            // Unlike amount1, this amount keeps its sign as stored on the
                            // referenced transaction.
                            amount2 = xrow.TxnAMT;
                            beginDate2 = DateFormater(xrow.SuspDT);
                            endDate2 = DateFormater(xrow.AdjDT);
                            bd2 = DataUtil.IntDateToDateTime(xrow.SuspDT);
                            ed2 = DataUtil.IntDateToDateTime(xrow.AdjDT);
                        }
                        else
                        {
                            // The module exists but the referenced transaction does not; side 2 is
                            // left with zero values and MinValue dates, which become DBNull in the
                            // final table.
                            tranDesc2 = "Transaction Missing";
                            amount2 = 0;
                            beginDate2 = 0;
                            endDate2 = 0;
                            bd2 = DateTime.MinValue;
                            ed2 = DateTime.MinValue;
                        }
                    }
                    else//module deleted
                    {
                        tranDesc2 = "Module Missing";
                        amount2 = 0;
                        beginDate2 = 0;
                        endDate2 = 0;
                        bd2 = DateTime.MinValue;
                        ed2 = DateTime.MinValue;
                    }
                }
                else//module deleted
                {
                    tranDesc2 = "Module Missing";
                    amount2 = 0;
                    beginDate2 = 0;
                    endDate2 = 0;
                    bd2 = DateTime.MinValue;
                    ed2 = DateTime.MinValue;
                }


                // Column layout mirrors the move rows: the cross-reference columns of each side
                // carry the other side's ID, date, tax type and description.
                TypedDataSets.AnalyzeReportsData.AdjPosFinalRow _AdjPosRow = _rptData.NewAdjPosFinalRow();
                _AdjPosRow.ModDate1 = modDate1;
                _AdjPosRow.TransDesc1 = tranDesc1;
                _AdjPosRow.Amount1 = amount1;
                _AdjPosRow.BeginDate1 = beginDate1;
                _AdjPosRow.EndDate1 = endDate1;
                _AdjPosRow.XRefID1 = xRefID2;
                _AdjPosRow.XRefDate1 = xRefDate2;
                _AdjPosRow.XTaxType1 = xTaxType2;
                _AdjPosRow.ModDate2 = modDate2;
                _AdjPosRow.TranDesc2 = tranDesc2;
                _AdjPosRow.Amount2 = amount2;
                _AdjPosRow.BeginDate2 = beginDate2;
                _AdjPosRow.EndDate2 = endDate2;
                _AdjPosRow.XRefID2 = xRefID1;
                _AdjPosRow.XRefDate2 = xRefDate1;
                _AdjPosRow.XTaxType2 = xTaxType1;
                _AdjPosRow.RDesc = "";
                _AdjPosRow.IntBal = 0;
                _AdjPosRow.FromDate = 0;
                _AdjPosRow.ToDate = 0;
                _AdjPosRow.Section = 2;
                _AdjPosRow.RecNo = 0;
                // Added 1 places these transcript rows first in the final sort, before the
                // move-based rows with Added 2.
                _AdjPosRow.Added = 1;
                _AdjPosRow.PrintLine = 1;
                _AdjPosRow.SubSort = cc;
                _AdjPosRow.DateBegin1 = bd1;
                _AdjPosRow.DateEnd1 = ed1;
                _AdjPosRow.DateBegin2 = bd2;
                _AdjPosRow.DateEnd2 = ed2;
                _AdjPosRow.XrModDesc1 = xrModDesc2;
                _AdjPosRow.XrModDesc2 = xrModDesc1;
                _AdjPosRow.XModDescInt = (xrModDesc2.Length == 0 && xrModDesc1.Length == 0) ? 0 : 1;
                _rptData.AddAdjPosFinalRow(_AdjPosRow);
                cc++;
            }// ..Select("TranCD in (1700,1705) and Excluded=0"));

#endregion offsets


            // Preps section 2 of report equalization that effect module...
            #region equalization
            if (_nettingOn)
            {
                // Equalization groups are the move groups touching this module with any move type
                // other than 5 or 10; they are deduplicated and sorted the same way as section 1.
                List<int> moveIDSec2 = new List<int>();
                foreach (DataRow rowSec2 in _moves.Select("MoveType not in (5,10) and ModNo=" + _modNo))
                {
                    TypedDataSets.RunCompsOut.Moves9Row moverow = (TypedDataSets.RunCompsOut.Moves9Row)rowSec2;
                    int iMID = (int)Math.Truncate(moverow.MoveID);
                    if (!moveIDSec2.Contains(iMID))
                    {
                        moveIDSec2.Add(iMID);
                    }

                }//foreach (...)
                moveIDSec2.Sort();
                foreach (var mids in moveIDSec2)
                {
                    // Side 1 of each group comes from leg .001 and side 2 from leg .002, read
                    // exactly as in section 1.
                    TypedDataSets.RunCompsOut.Moves9Row moves1 = (TypedDataSets.RunCompsOut.Moves9Row)_moves.Select("MoveID=" + (mids + .001))[0];
                    TypedDataSets.dsModule.ModuleRow drModRow = null;
                    if (_caller is QuickCalcCtrl)
                    {
                        drModRow = _IC.QuickCalc.QCModule.FindByModNo(moves1.ModNo);
                    }
                    else
                    {
                        drModRow = _IC.DMIModule.Module.FindByModNo(moves1.ModNo);
                    }

                    int modDate1 = drModRow.TaxYear * 100 + drModRow.TaxMonth;
                    String tranDesc1 = DataUtil.TranCodeFiter(moves1.TranCD).sDesc;
                    Double amount1 = Math.Abs(moves1.Amount);
                    Int32 beginDate1 = DateFormater(moves1.BlkDT);
                    Int32 endDate1 = DateFormater(moves1.AdjDT);
                    DateTime bd1 = DataUtil.IntDateToDateTime(moves1.BlkDT);
                    DateTime ed1 = DataUtil.IntDateToDateTime(moves1.AdjDT);
                    String xRefID1 = drModRow.IDNo;
                    Int32 xRefDate1 = modDate1;
                    String modDesc1 = drModRow.ModDesc;
                    String xTaxType1 = _ind.StaticINData.TaxType.FindByTaxType(drModRow.TaxType).sDesc;
                    TypedDataSets.RunCompsOut.Moves9Row moves2 = (TypedDataSets.RunCompsOut.Moves9Row)_moves.Select("MoveID=" + (mids + .002))[0];
                    TypedDataSets.dsModule.ModuleRow xrModRow = _IC.DMIModule.Module.FindByModNo(moves2.ModNo);
                    Int32 modDate2 = xrModRow.TaxYear * 100 + xrModRow.TaxMonth;
                    String tranDesc2 = DataUtil.TranCodeFiter(moves2.TranCD).sDesc;
                    Double amount2 = Math.Abs(moves2.Amount);
                    Int32 beginDate2 = DateFormater(moves2.BlkDT);
                    Int32 endDate2 = DateFormater(moves2.AdjDT);
                    DateTime bd2 = DataUtil.IntDateToDateTime(moves2.BlkDT);
                    DateTime ed2 = DataUtil.IntDateToDateTime(moves2.AdjDT);
                    String xRefID2 = xrModRow.IDNo;
                    Int32 xRefDate2 = modDate2;
                    String modDesc2 = xrModRow.ModDesc;
                    String xTaxType2 = _ind.StaticINData.TaxType.FindByTaxType(xrModRow.TaxType).sDesc;
                    // A group may have a third leg (.003); when it exists the group prints as two
                    // rows, otherwise as one.
                    if (_moves.Select("MoveID=" + (mids + .003)).Length > 0)
                    {
                        TypedDataSets.RunCompsOut.Moves9Row moves3 = (TypedDataSets.RunCompsOut.Moves9Row)_moves.Select("MoveID=" + (mids + .003))[0];
                        if (moves3 != null)
                        {
                            // The first row of a three-leg group holds legs 1 and 2 and is written
                            // with PrintLine 0, so it is stored but marked as not printed.
                            TypedDataSets.AnalyzeReportsData.AdjPosFinalRow _AdjPosRow = _rptData.NewAdjPosFinalRow();
                            _AdjPosRow.ModDate1 = modDate1;
                            _AdjPosRow.TransDesc1 = tranDesc1;
                            _AdjPosRow.Amount1 = amount1;
                            _AdjPosRow.BeginDate1 = beginDate1;
                            _AdjPosRow.EndDate1 = endDate1;
                            _AdjPosRow.XRefID1 = xRefID2;
                            _AdjPosRow.XRefDate1 = xRefDate2;
                            _AdjPosRow.XTaxType1 = xTaxType2;
                            _AdjPosRow.ModDate2 = modDate2;
                            _AdjPosRow.TranDesc2 = tranDesc2;
                            _AdjPosRow.Amount2 = amount2;
                            _AdjPosRow.BeginDate2 = beginDate2;
                            _AdjPosRow.EndDate2 = endDate2;
                            _AdjPosRow.XRefID2 = xRefID1;
                            _AdjPosRow.XRefDate2 = xRefDate1;
                            _AdjPosRow.XTaxType2 = xTaxType1;
                            _AdjPosRow.RDesc = "";
                            _AdjPosRow.IntBal = 0;
                            _AdjPosRow.FromDate = 0;
                            _AdjPosRow.ToDate = 0;
                            _AdjPosRow.Section = 2;
                            _AdjPosRow.RecNo = 0;
                            _AdjPosRow.Added = 2;
                            _AdjPosRow.PrintLine = 0;
                            _AdjPosRow.SubSort = cc;
                            _AdjPosRow.DateBegin1 = bd1;
                            _AdjPosRow.DateEnd1 = ed1;
                            _AdjPosRow.DateBegin2 = bd2;
                            _AdjPosRow.DateEnd2 = ed2;
                            _AdjPosRow.XrModDesc1 = modDesc2;
                            _AdjPosRow.XrModDesc2 = modDesc1;
                            _AdjPosRow.XModDescInt = (modDesc2.Length == 0 && modDesc1.Length == 0) ? 0 : 1;
                            _rptData.AddAdjPosFinalRow(_AdjPosRow);
                            cc++;


                            // When the third leg is on the same module as leg 1, it replaces side
                            // 1 and side 2's description and amount are blanked; side 2's dates
                            // remain those of leg 2.
                            if (moves1.ModNo == moves3.ModNo)
                            {
                                tranDesc1 = DataUtil.TranCodeFiter(moves3.TranCD).sDesc;
                                amount1 = Math.Abs(moves3.Amount);
                                beginDate1 = DateFormater(moves3.BlkDT);
                                endDate1 = DateFormater(moves3.AdjDT);
                                bd1 = DataUtil.IntDateToDateTime(moves3.BlkDT);
                                ed1 = DataUtil.IntDateToDateTime(moves3.AdjDT);

                                modDate2 = 161104;
                                tranDesc2 = "";
                                amount2 = 0;
                            }// if (moves1.ModNo == moves3.ModNo)
                            else
                            {
                                // Otherwise the third leg replaces side 2 and side 1's description
                                // and amount are blanked, while side 1's dates remain those of leg
                                // 1.
                                tranDesc2 = DataUtil.TranCodeFiter(moves3.TranCD).sDesc;
                                amount2 = Math.Abs(moves3.Amount);
                                beginDate2 = DateFormater(moves3.BlkDT);
                                endDate2 = DateFormater(moves3.AdjDT);
                                bd2 = DataUtil.IntDateToDateTime(moves3.BlkDT);
                                ed2 = DataUtil.IntDateToDateTime(moves3.AdjDT);
                                tranDesc1 = "";
                                amount1 = 0;
                            }// else


                            // The second row of a three-leg group is the printed one; its SubSort
                            // is one higher than the first row's, so it follows it when all other
                            // keys tie.
                            TypedDataSets.AnalyzeReportsData.AdjPosFinalRow _AdjPosRow2 = _rptData.NewAdjPosFinalRow();
                            _AdjPosRow2.ModDate1 = modDate1;
                            _AdjPosRow2.TransDesc1 = tranDesc1;
                            _AdjPosRow2.Amount1 = amount1;
                            _AdjPosRow2.BeginDate1 = beginDate1;
                            _AdjPosRow2.EndDate1 = endDate1;
                            _AdjPosRow2.XRefID1 = xRefID2;
                            _AdjPosRow2.XRefDate1 = xRefDate2;
                            _AdjPosRow2.XTaxType1 = xTaxType2;
                            _AdjPosRow2.ModDate2 = modDate2;
                            _AdjPosRow2.TranDesc2 = tranDesc2;
                            _AdjPosRow2.Amount2 = amount2;
                            _AdjPosRow2.BeginDate2 = beginDate2;
                            _AdjPosRow2.EndDate2 = endDate2;
                            _AdjPosRow2.XRefID2 = xRefID1;
                            _AdjPosRow2.XRefDate2 = xRefDate1;
                            _AdjPosRow2.XTaxType2 = xTaxType1;
                            _AdjPosRow2.RDesc = "";
                            _AdjPosRow2.IntBal = 0;
                            _AdjPosRow2.FromDate = 0;
                            _AdjPosRow2.ToDate = 0;
                            _AdjPosRow2.Section = 2;
                            _AdjPosRow2.RecNo = 0;
                            _AdjPosRow2.Added = 2;
                            _AdjPosRow2.PrintLine = 1;
                            _AdjPosRow2.SubSort = cc;
                            _AdjPosRow2.DateBegin1 = bd1;
                            _AdjPosRow2.DateEnd1 = ed1;
                            _AdjPosRow2.DateBegin2 = bd2;
                            _AdjPosRow2.DateEnd2 = ed2;
                            _AdjPosRow2.XrModDesc1 = modDesc2;
                            _AdjPosRow2.XrModDesc2 = modDesc1;
                            _AdjPosRow2.XModDescInt = (modDesc2.Length == 0 && modDesc1.Length == 0) ? 0 : 1;
                            _rptData.AddAdjPosFinalRow(_AdjPosRow2);
                            cc++;
                        }// if (moves3 != null)
                    }// if (_moves.Select... 3rd moveID exists
                    else
                    {
                        // A two-leg group gives one printed row laid out like a section 1 row but
                        // with Section 2.
                        TypedDataSets.AnalyzeReportsData.AdjPosFinalRow _AdjPosRow = _rptData.NewAdjPosFinalRow();
                        _AdjPosRow.ModDate1 = modDate1;
                        _AdjPosRow.TransDesc1 = tranDesc1;
                        _AdjPosRow.Amount1 = amount1;
                        _AdjPosRow.BeginDate1 = beginDate1;
                        _AdjPosRow.EndDate1 = endDate1;
                        _AdjPosRow.XRefID1 = xRefID2;
                        _AdjPosRow.XRefDate1 = xRefDate2;
                        _AdjPosRow.XTaxType1 = xTaxType2;
                        _AdjPosRow.ModDate2 = modDate2;
                        _AdjPosRow.TranDesc2 = tranDesc2;
                        _AdjPosRow.Amount2 = amount2;
                        _AdjPosRow.BeginDate2 = beginDate2;
                        _AdjPosRow.EndDate2 = endDate2;
                        _AdjPosRow.XRefID2 = xRefID1;
                        _AdjPosRow.XRefDate2 = xRefDate1;
                        _AdjPosRow.XTaxType2 = xTaxType1;
                        _AdjPosRow.RDesc = "";
                        _AdjPosRow.IntBal = 0;
                        _AdjPosRow.FromDate = 0;
                        _AdjPosRow.ToDate = 0;
                        _AdjPosRow.Section = 2;
                        _AdjPosRow.RecNo = 0;
                        _AdjPosRow.Added = 2;
                        _AdjPosRow.PrintLine = 1;
                        _AdjPosRow.SubSort = cc;
                        _AdjPosRow.DateBegin1 = bd1;
                        _AdjPosRow.DateEnd1 = ed1;
                        _AdjPosRow.DateBegin2 = bd2;
                        _AdjPosRow.DateEnd2 = ed2;
                        _AdjPosRow.XrModDesc1 = modDesc2;
                        _AdjPosRow.XrModDesc2 = modDesc1;
                        _AdjPosRow.XModDescInt = (modDesc2.Length == 0 && modDesc1.Length == 0) ? 0 : 1;
                        _rptData.AddAdjPosFinalRow(_AdjPosRow);
                        cc++;
                    }
                }// foreach (moveIDSec2)
            }// if (_nettingOn)

            // Transcript rows with codes 1500 to 1699 that are not excluded become Section 2 rows
            // with Added 1, built like the 1700/1705 rows above.
            foreach (DataRow row in _transDecJR.Select("TranCD >= 1500 and TranCD <= 1699 and Excluded=0"))
            {
                TypedDataSets.dsModule.TranscriptRow dmiXrow = (TypedDataSets.dsModule.TranscriptRow)row;
                //Override recognition
                int modDate1 = Convert.ToInt32(taxYrMo.Substring(0, 4)) * 100 + Convert.ToInt32(taxYrMo.Substring(5, 2));
                String tranDesc1 = DataUtil.TranCodeFiter(dmiXrow.TranCD).sDesc;
                Double amount1 = Math.Abs(dmiXrow.TxnAMT);
                Int32 beginDate1 = DateFormater(dmiXrow.SuspDT);
                Int32 endDate1 = DateFormater(dmiXrow.AdjDT);
                DateTime bd1 = DataUtil.IntDateToDateTime(dmiXrow.SuspDT);
                DateTime ed1 = DataUtil.IntDateToDateTime(dmiXrow.AdjDT);
                String xRefID1 = idNo;
                Int32 xRefDate1 = modDate1;
                String xrModDesc1 = modDesc;
                String xTaxType1 = taxTypeTime;

                Int32 modDate2 = dmiXrow.XrefYR * 100 + dmiXrow.XrefMO;
                String xRefID2 = dmiXrow.XrefTaxID;
                // Tax type 0 gives an empty description; any other type is looked up directly and
                // must exist in the tax type table.
                String xTaxType2 = dmiXrow.XrefTaxType == 0 ? "" : _ind.StaticINData.TaxType.FindByTaxType(dmiXrow.XrefTaxType).sDesc;
                String xrModDesc2 = dmiXrow.XrefModDesc;

                String tranDesc2;
                Double amount2;
                Int32 beginDate2;
                Int32 endDate2;
                DateTime bd2;
                DateTime ed2;

                TypedDataSets.dsModule.ModuleRow fnd = null;
                // Same module match as before, with doubled single quotes; only the first matching
                // module is used.
                var fndtest = _IC.DMIModule.Module.Select("IDNo='" + dmiXrow.XrefTaxID.Replace("'", "''") + "' and TaxType=" + dmiXrow.XrefTaxType + " and TaxYear=" + dmiXrow.XrefYR + " and TaxMonth=" + dmiXrow.XrefMO + " and ModDesc='" + dmiXrow.XrefModDesc.Replace("'", "''") + "'");
                if (fndtest.Count() > 0)
                {
                    fnd = (TypedDataSets.dsModule.ModuleRow)fndtest[0];
                }// if (fndtest.Count() > 0)

                if (fnd != null)
                {
                    TypedDataSets.dsModule.TranscriptDataTable modTransDT = new TypedDataSets.dsModule.TranscriptDataTable();
                    bool resBool = false;
                    // A cross-reference to this module reuses the local transcript copy; other
                    // modules are read from the caller's source.
                    if (fnd.ModNo == _modNo)
                    {
                        resBool = true;
                        foreach (TypedDataSets.dsModule.TranscriptRow transrow in _transDecJR)
                        {
                            modTransDT.ImportRow(transrow);
                        }
                    }
                    else
                    {
                        if (_caller is QuickCalcCtrl)
                        {
                            foreach (DataRow modChk in _IC.QuickCalc.QCTranscripts.Select("ModNo=" + fnd.ModNo))
                            {
                                TypedDataSets.dsModule.TranscriptRow tranrow = (TypedDataSets.dsModule.TranscriptRow)modChk;
                                modTransDT.ImportRow(tranrow);
                            }
                        }
                        else if (_caller is EasyInterestTransCtrl)
                        {
                            foreach (DataRow modChk in _IC.EasyInterestTrans.CalcTrans.Select("ModNo=" + fnd.ModNo))
                            {
                                TypedDataSets.dsModule.TranscriptRow tranrow = (TypedDataSets.dsModule.TranscriptRow)modChk;
                                modTransDT.ImportRow(tranrow);
                            }
                        }
                        else
                        {
                            foreach (DataRow modChk in _IC.DMIModule.Transcript.Select("ModNo=" + fnd.ModNo))
                            {
                                TypedDataSets.dsModule.TranscriptRow tranrow = (TypedDataSets.dsModule.TranscriptRow)modChk;
                                modTransDT.ImportRow(tranrow);
                            }
                        }
                        // An empty transcript for the referenced module is treated as a missing
                        // module.
                        if (modTransDT.Count() > 0)
                        {
                            resBool = true;
                        }
                    }

                    if (resBool)
                    {
                        // The referenced transaction is looked up by module number and
                        // cross-reference transaction number; a miss gives "Transaction Missing".
                        TypedDataSets.dsModule.TranscriptRow xrow = modTransDT.FindByModNoTxnNo(fnd.ModNo, dmiXrow.XrefTxnNo);
                        if (xrow != null)
                        {
                            tranDesc2 = DataUtil.TranCodeFiter(xrow.TranCD).sDesc;
                            amount2 = xrow.TxnAMT;
                            beginDate2 = DateFormater(xrow.SuspDT);
                            endDate2 = DateFormater(xrow.AdjDT);
                            bd2 = DataUtil.IntDateToDateTime(xrow.SuspDT);
                            ed2 = DataUtil.IntDateToDateTime(xrow.AdjDT);
                        }
                        else
                        {
                            tranDesc2 = "Transaction Missing";
                            amount2 = 0;
                            beginDate2 = 0;
                            endDate2 = 0;
                            bd2 = DateTime.MinValue;
                            ed2 = DateTime.MinValue;
                        }
                    }
                    else//module deleted
                    {
                        tranDesc2 = "Module Missing";
                        amount2 = 0;
                        beginDate2 = 0;
                        endDate2 = 0;
                        bd2 = DateTime.MinValue;
                        ed2 = DateTime.MinValue;
                    }
                }
                else//module deleted
                {
                    tranDesc2 = "Module Missing";
                    amount2 = 0;
                    beginDate2 = 0;
                    endDate2 = 0;
                    bd2 = DateTime.MinValue;
                    ed2 = DateTime.MinValue;
                }

                TypedDataSets.AnalyzeReportsData.AdjPosFinalRow _AdjPosRow = _rptData.NewAdjPosFinalRow();
                _AdjPosRow.ModDate1 = modDate1;
                _AdjPosRow.TransDesc1 = tranDesc1;
                _AdjPosRow.Amount1 = amount1;
                _AdjPosRow.BeginDate1 = beginDate1;
                _AdjPosRow.EndDate1 = endDate1;
                _AdjPosRow.XRefID1 = xRefID2;
                // Written straight from modDate2, which is the same value the 1700/1705 block
                // stores through xRefDate2.
                _AdjPosRow.XRefDate1 = modDate2;
                _AdjPosRow.XTaxType1 = xTaxType2;
                _AdjPosRow.ModDate2 = modDate2;
                _AdjPosRow.TranDesc2 = tranDesc2;
                _AdjPosRow.Amount2 = amount2;
                _AdjPosRow.BeginDate2 = beginDate2;
                _AdjPosRow.EndDate2 = endDate2;
                _AdjPosRow.XRefID2 = xRefID1;
                _AdjPosRow.XRefDate2 = xRefDate1;
                _AdjPosRow.XTaxType2 = xTaxType1;
                _AdjPosRow.RDesc = "";
                _AdjPosRow.IntBal = 0;
                _AdjPosRow.FromDate = 0;
                _AdjPosRow.ToDate = 0;
                _AdjPosRow.Section = 2;
                _AdjPosRow.RecNo = 0;
                _AdjPosRow.Added = 1;
                _AdjPosRow.PrintLine = 1;
                _AdjPosRow.SubSort = cc;
                _AdjPosRow.DateBegin1 = bd1;
                _AdjPosRow.DateEnd1 = ed1;
                _AdjPosRow.DateBegin2 = bd2;
                _AdjPosRow.DateEnd2 = ed2;
                _AdjPosRow.XrModDesc1 = xrModDesc2;
                _AdjPosRow.XrModDesc2 = xrModDesc1;
                _AdjPosRow.XModDescInt = (xrModDesc2.Length == 0 && xrModDesc1.Length == 0) ? 0 : 1;
                _rptData.AddAdjPosFinalRow(_AdjPosRow);
                cc++;
            }// Select("TranCD >= 1500 and TranCD <= 1699 and Excluded=0")
#endregion equalization


            // Orders the pairing rows by Added, then Section, then side 1 begin and end dates, and
            // finally SubSort; the projection lists every column so the sorted rows can be merged
            // back.
            var _SortedData = (from strow in _rptData
                               orderby strow.Added, strow.Section, strow.DateBegin1, strow.DateEnd1, strow.SubSort
                               select new
                               {
                                   strow.ModDate1,
                                   strow.TransDesc1,
                                   strow.Amount1,
                                   strow.BeginDate1,
                                   strow.EndDate1,
                                   strow.XRefID1,
                                   strow.XRefDate1,
                                   strow.XTaxType1,
                                   strow.ModDate2,
                                   strow.TranDesc2,
                                   strow.Amount2,
                                   strow.BeginDate2,
                                   strow.EndDate2,
                                   strow.XRefID2,
                                   strow.XRefDate2,
                                   strow.XTaxType2,
                                   strow.RDesc,
                                   strow.IntBal,
                                   strow.FromDate,
                                   strow.ToDate,
                                   strow.Section,
                                   strow.RecNo,
                                   strow.Added,
                                   strow.PrintLine,
                                   strow.SubSort,
                                   strow.DateBegin1,
                                   strow.DateEnd1,
                                   strow.DateBegin2,
                                   strow.DateEnd2,
                                   strow.XrModDesc1,
                                   strow.XrModDesc2,
                                   strow.XModDescInt
                               });

            // The placeholder table is replaced by the one built from the sorted query.
            DataTable Sort = new DataTable("Sort");

            using (LinqHelper linqQueryHelper = new LinqHelper())
            {
                // The query is enumerated here, and the result becomes a DataTable whose columns
                // match the projection names.
                Sort = linqQueryHelper.LINQToDataTable(_SortedData);
            }

            // Clear and AcceptChanges empty the typed table, then Merge refills it in sorted
            // order, matching columns by name.
            _rptData.Clear();
            _rptData.AcceptChanges();
            _rptData.Merge(Sort);

            // Hiatus date is the module's HotDT when HotOn is 1; otherwise MinValue, and since no
            // start date is earlier than MinValue, none of the factor remaps below apply.
            DateTime hiatusOnDate = modRow.HotOn == 1 ? DataUtil.IntDateToDateTime(modRow.HotDT) : DateTime.MinValue;


            #region addOt020
            // Temporary table for the run result lines whose factor codes may be adjusted before
            // the section 3 rows are grouped.
            TypedDataSets.AnalyzeReportsData.AdjPosTrResDataTable _rptDataTemp1 = new TypedDataSets.AnalyzeReportsData.AdjPosTrResDataTable();

            // Keeps this module's run results whose bucket is a multiple of 50, other than 5000
            // and 5100, with an interest balance beyond one cent either way. StartDate is StartDT
            // plus one day, and FromDate and ToDate are MMddyy numbers: 9 Mar 2021 gives 3 * 10000
            // + 9 * 100 + 21 = 30921.
            var _selectedOt020 = from trrow in _tranRes
                                 where (trrow.AppBuck % 50 == 0)
                                 && !InList(trrow.AppBuck, new int[] { 5000, 5100 })
                                 && (trrow.IntBal < -0.01 || trrow.IntBal > 0.01)
                                 && trrow.RunSet == _modNo
                                 select new { trrow.AppBuck, trrow.FactCD, trrow.IntBal, StartDate = DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1), FromDate = DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1).Month * 10000 + DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1).Day * 100 + Convert.ToInt32(DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1).Year.ToString().Substring(2, 2)), ToDate = DataUtil.IntDateToDateTime(trrow.iDate).Month * 10000 + DataUtil.IntDateToDateTime(trrow.iDate).Day * 100 + Convert.ToInt32(DataUtil.IntDateToDateTime(trrow.iDate).Year.ToString().Substring(2, 2)), DateSort = DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1) };

            // The query only runs when it is counted and again when converted, and both runs read
            // the same unchanged run results.
            if (_selectedOt020.Count() > 0)
            {
                using (LinqHelper linqQueryHelper = new LinqHelper())
                {
                    _rptDataTemp1.Merge(linqQueryHelper.LINQToDataTable(_selectedOt020));
                }
            }

            // Select takes a snapshot of the rows, so the loop can change FactCD while it runs.
            DataRow[] _drowTR = _rptDataTemp1.Select();
            foreach (TypedDataSets.AnalyzeReportsData.AdjPosTrResRow drTR in _drowTR)
            {
                // Only compounded buckets (remainder 50 after dividing by 100) and the listed base
                // buckets are examined; other lines keep their factor code.
                if (drTR.AppBuck % 100 == 50 || DataUtil.InList(drTR.AppBuck, 2000, 2100, 2200, 2600, 2300, 2400, 2500, 4000))
                {
                    // Rep06 of the bucket's report row is compared with the period uo_flag to find
                    // the period on the matching side; the bucket must exist in the report bucket
                    // table.
                    int DebCred = _ind.StaticINData.ReptBuck.FindByBuck(drTR.AppBuck).Rep06;
                    // Looks for a period of this module that contains the line's start date and
                    // has the bucket's side flag.
                    var isCompound = from mirow in _modInfoData
                                     where mirow.ModNo == _modNo
                                     && drTR.StartDate >= mirow.startdate
                                     && drTR.StartDate <= mirow.enddate
                                     && mirow.uo_flag == DebCred
                                     select new { mirow.compFlag };


                    // The first matching period decides whether compounding applies; at least one
                    // period must cover the start date on that side.
                    bool compFlag = isCompound.ElementAt(0).compFlag;

                    if (drTR.AppBuck % 100 == 50) //compounded
                    {
                        if ((compFlag == false))
                        {
                            // Marks a compounded bucket line that falls in a non-compounding
                            // period with 99999; the marked line is then left out of the rate
                            // lines and reported as a separate line instead.
                            drTR.FactCD = 99999;
                        }

                    }

                    // Before the hiatus date, factor code 2 in these buckets becomes 1; the next
                    // two rules map 6 to 5 and 4 to 3 for their own bucket lists in the same way.
                    if ((DataUtil.InList(drTR.AppBuck, 2000, 2050, 2100, 2150, 2200, 2250, 2600, 2650)) && (drTR.StartDate < hiatusOnDate) && (drTR.FactCD == 2))
                    {
                        drTR.FactCD = 1;
                    }
                    if ((DataUtil.InList(drTR.AppBuck, 2300, 2350, 2400, 2450, 2500, 2550)) && (drTR.StartDate < hiatusOnDate) && (drTR.FactCD == 6))
                    {
                        drTR.FactCD = 5;
                    }
                    if ((DataUtil.InList(drTR.AppBuck, 4000, 4050)) && (drTR.StartDate < hiatusOnDate) && (drTR.FactCD == 4))
                    {
                        drTR.FactCD = 3;
                    }
                }
            }// foreach (DataRow drTR in drowTR)

            // Commits the factor code changes before the temporary table is read by the queries
            // below.
            _rptDataTemp1.AcceptChanges();

            // Joins each kept line to its report bucket, to report code 4001 or 4002 where the
            // code minus 4000 equals the bucket's Rep04, and to the description of its factor
            // code. The line text is the report description, the factor description and the word
            // "Rate".
            var _insertOt020 = from trrow in _rptDataTemp1
                               from rbrow in _ind.StaticINData.ReptBuck
                               where trrow.AppBuck == rbrow.Buck
                               from rcrow in _ind.StaticINData.ReptCodes
                               where rcrow.Rcode - 4000 == rbrow.Rep04 && InList(rcrow.Rcode, new int[] { 4001, 4002 })
                               from fcrow in _ind.StaticINData.FactDec
                               where fcrow.FactCD == trrow.FactCD && trrow.StartDate > DateTime.MinValue && !(trrow.FactCD == 99999)
                               select new { trrow.DateSort, RDesc = rcrow.Rdesc + " " + fcrow.FactDesc + " Rate", FactDesc = fcrow.FactDesc, trrow.IntBal, trrow.FromDate, trrow.ToDate };


            if (_insertOt020.Count() > 0)
            {
                // Lines with the same start date and description are merged: balances are summed
                // and the later from and to dates kept, so balances of 10.5 and -2.5 on one date
                // give one line of 8.0. Blank section 1 and 2 columns with Section 3 and Added 3
                // make the shape fit the section 3 table.
                var _sortedInsertOt020 = from trow in _insertOt020
                                         group trow by new { trow.DateSort, trow.RDesc, trow.FactDesc } into grp
                                         let IntBl = grp.Sum(g => g.IntBal)
                                         let frmDt = grp.Max(g => g.FromDate)
                                         let toDt = grp.Max(g => g.ToDate)
                                         select new { ModDate1 = 0, TransDesc1 = "", Amount1 = 0d, BeginDate1 = 0, EndDate1 = 0, XRefID1 = "", XRefDate1 = 0, XTaxType1 = "", ModDate2 = 0, TranDesc2 = "", Amount2 = 0d, BeginDate2 = 0, EndDate2 = 0, XRefID2 = "", XRefDate2 = 0, XTaxType2 = "", grp.Key.RDesc, IntBal = IntBl, FromDate = frmDt, ToDate = toDt, Section = 3, RecNo = 0, Added = 3, PrintLine = 1, SubSort = 1, grp.Key.DateSort };

                if (_sortedInsertOt020.Count() > 0)
                {
                    using (LinqHelper linqQueryHelper = new LinqHelper())
                    {
                        _rptData8.Merge(linqQueryHelper.LINQToDataTable(_sortedInsertOt020));
                    }
                }
            }
#endregion addOt020

#region addOt010            
            // Lines marked 99999 earlier are reported under the description of report code 1014,
            // which must exist in the report code table.
            var _insertOt010 = from trrow in _rptDataTemp1
                               where trrow.FactCD == 99999
                               select new { trrow.DateSort, RDesc = _ind.StaticINData.ReptCodes.FindByRcode(1014).Rdesc, trrow.IntBal, trrow.FromDate, trrow.ToDate};


            if (_insertOt010.Count() > 0)
            {
                // Grouped by start date and description only, summing balances and keeping the
                // later from and to dates, into the same section 3 row shape.
                var _sortedInsertOt010 = from trow in _insertOt010
                                         group trow by new { trow.DateSort, trow.RDesc } into grp
                                         let IntBl = grp.Sum(g => g.IntBal)
                                         let frmDt = grp.Max(g => g.FromDate)
                                         let toDt = grp.Max(g => g.ToDate)
                                         select new { ModDate1 = 0, TransDesc1 = "", Amount1 = 0d, BeginDate1 = 0, EndDate1 = 0, XRefID1 = "", XRefDate1 = 0, XTaxType1 = "", ModDate2 = 0, TranDesc2 = "", Amount2 = 0d, BeginDate2 = 0, EndDate2 = 0, XRefID2 = "", XRefDate2 = 0, XTaxType2 = "", grp.Key.RDesc, IntBal = IntBl, FromDate = frmDt, ToDate = toDt, Section = 3, RecNo = 0, Added = 3, PrintLine = 1, SubSort = 1, grp.Key.DateSort };

                if (_sortedInsertOt010.Count() > 0)
                {
                    using (LinqHelper linqQueryHelper = new LinqHelper())
                    {
                        _rptData8.Merge(linqQueryHelper.LINQToDataTable(_sortedInsertOt010));
                    }
                }
            }

#endregion addOt010

#region addOt030

            // Adds this module's run result lines whose bucket Rep04 equals report code 4003 with
            // its thousands removed: 4003 / 1000.0 = 4.003, truncated to 4, so 4003 - 4000 = 3.
            // Lines need a start date, a factor code other than 99999 and a balance beyond one
            // cent either way.
            var _insertOt030 = from trrow in _tranRes
                               from rbrow in _ind.StaticINData.ReptBuck
                               where trrow.AppBuck == rbrow.Buck && trrow.RunSet == _modNo
                               from rcrow in _ind.StaticINData.ReptCodes
                               where rbrow.Rep04 == rcrow.Rcode - Math.Truncate((double)(rcrow.Rcode / (double)1000)) * 1000 && rcrow.Rcode == 4003 && trrow.StartDT > 0 && trrow.FactCD != 99999 && (trrow.IntBal < -0.01 || trrow.IntBal > 0.01)
                               select new { DateSort = DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1), RDesc = rcrow.Rdesc, trrow.IntBal, FromDate = DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1).Month * 10000 + DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1).Day * 100 + Convert.ToInt32(DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1).Year.ToString().Substring(2, 2)), ToDate = DataUtil.IntDateToDateTime(trrow.iDate).Month * 10000 + DataUtil.IntDateToDateTime(trrow.iDate).Day * 100 + Convert.ToInt32(DataUtil.IntDateToDateTime(trrow.iDate).Year.ToString().Substring(2, 2)) };

            if (_insertOt030.Count() > 0)
            {
                // Grouped by start date and description like the other section 3 sources; the join
                // with code 4003 gives every line the same description.
                var _sortedInsertOt030 = from trow in _insertOt030
                                         group trow by new { trow.DateSort, trow.RDesc } into grp
                                         let IntBl = grp.Sum(g => g.IntBal)
                                         let frmDt = grp.Max(g => g.FromDate)
                                         let toDt = grp.Max(g => g.ToDate)
                                         select new { ModDate1 = 0, TransDesc1 = "", Amount1 = 0d, BeginDate1 = 0, EndDate1 = 0, XRefID1 = "", XRefDate1 = 0, XTaxType1 = "", ModDate2 = 0, TranDesc2 = "", Amount2 = 0d, BeginDate2 = 0, EndDate2 = 0, XRefID2 = "", XRefDate2 = 0, XTaxType2 = "", grp.Key.RDesc, IntBal = IntBl, FromDate = frmDt, ToDate = toDt, Section = 3, RecNo = 0, Added = 3, PrintLine = 1, SubSort = 1, grp.Key.DateSort };


                if (_sortedInsertOt030.Count() > 0)
                {
                    using (LinqHelper linqQueryHelper = new LinqHelper())
                    {
                        _rptData8.Merge(linqQueryHelper.LINQToDataTable(_sortedInsertOt030));
                    }
                }
            }


            // Both descriptions are looked up once before the query below, which picks one of them
            // for every result line.
            string _subRDesc = _ind.StaticINData.ReptCodes.FindByRcode(4005).Rdesc;
            string _Rdesc1014 = _ind.StaticINData.ReptCodes.FindByRcode(1014).Rdesc;


            // Joins this module's run results to buckets whose Rep04 pairs with report code 4002
            // and to periods on the bucket's side that contain the line's iDate. A non-compounding
            // period gives the code 1014 description and a compounding one the code 4005
            // description, and the AppBlk amount must be beyond one cent either way.
            var _calcOt030 = from trrow in _tranRes
                             from rbrow in _ind.StaticINData.ReptBuck
                             where trrow.AppBuck == rbrow.Buck && trrow.RunSet == _modNo
                             from rcrow in _ind.StaticINData.ReptCodes
                             where (rbrow.Rep04 == rcrow.Rcode - 4000) && rcrow.Rcode == 4002
                             from mirow in _modInfoData
                             where (mirow.uo_flag == rbrow.Rep06) && DataUtil.Between(DataUtil.IntDateToDateTime(trrow.iDate), mirow.startdate, mirow.enddate) && trrow.StartDT > 0 && trrow.FactCD != 99999 && (trrow.AppBlk < -0.01 || trrow.AppBlk > 0.01) && trrow.StartDT > 0
                             select new { RDesc = (mirow.compFlag == false ? _Rdesc1014 : _subRDesc), trrow.AppBlk, FromDate = DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1).Month * 10000 + DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1).Day * 100 + Convert.ToInt32(DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1).Year.ToString().Substring(2, 2)), ToDate = DataUtil.IntDateToDateTime(trrow.iDate).Month * 10000 + DataUtil.IntDateToDateTime(trrow.iDate).Day * 100 + Convert.ToInt32(DataUtil.IntDateToDateTime(trrow.iDate).Year.ToString().Substring(2, 2)), DateSort = DataUtil.IntDateToDateTime(trrow.StartDT).AddDays(1) };

            if (_calcOt030.Count() > 0)
            {
                // AppBlk amounts are summed into IntBal per start date and description, with the
                // later from and to dates kept.
                var _sortedCalcOt030 = from trow in _calcOt030
                                       group trow by new { trow.DateSort, trow.RDesc } into grp
                                       let IntBl = grp.Sum(g => g.AppBlk)
                                       let frmDt = grp.Max(g => g.FromDate)
                                       let toDt = grp.Max(g => g.ToDate)
                                       select new { ModDate1 = 0, TransDesc1 = "", Amount1 = 0d, BeginDate1 = 0, EndDate1 = 0, XRefID1 = "", XRefDate1 = 0, XTaxType1 = "", ModDate2 = 0, TranDesc2 = "", Amount2 = 0d, BeginDate2 = 0, EndDate2 = 0, XRefID2 = "", XRefDate2 = 0, XTaxType2 = "", grp.Key.RDesc, IntBal = IntBl, FromDate = frmDt, ToDate = toDt, Section = 3, RecNo = 0, Added = 3, PrintLine = 1, SubSort = 1, grp.Key.DateSort };

                if (_sortedCalcOt030.Count() > 0)
                {
                    using (LinqHelper linqQueryHelper = new LinqHelper())
                    {
                        _rptData8.Merge(linqQueryHelper.LINQToDataTable(_sortedCalcOt030));
                    }
                }
            }

#endregion addOt030
            // Commits the merged section 3 rows before they are sorted.
            _rptData8.AcceptChanges();

            // Section 3 lines are ordered by start date and then description text.
            var _SortedData2 = from strow in _rptData8
                               orderby strow.DateSort, strow.RDesc
                               select new { strow.ModDate1, strow.TransDesc1, strow.Amount1, strow.BeginDate1, strow.EndDate1, strow.XRefID1, strow.XRefDate1, strow.XTaxType1, strow.ModDate2, strow.TranDesc2, strow.Amount2, strow.BeginDate2, strow.EndDate2, strow.XRefID2, strow.XRefDate2, strow.XTaxType2, strow.RDesc, strow.IntBal, strow.FromDate, strow.ToDate, strow.Section, strow.RecNo, strow.Added, strow.PrintLine, strow.SubSort, strow.DateSort };

            DataTable Sort8 = new DataTable("Sort8");

            using (LinqHelper linqQueryHelper = new LinqHelper())
            {
                Sort8 = linqQueryHelper.LINQToDataTable(_SortedData2);
            }

            // Same clear, commit and merge sequence as for the pairing rows, leaving _rptData8 in
            // sorted order.
            _rptData8.Clear();
            _rptData8.AcceptChanges();
            _rptData8.Merge(Sort8);


            // Appends the sorted section 3 lines after the pairing rows; the section 1 and 2 date
            // columns are not set on these rows.
            foreach (TypedDataSets.AnalyzeReportsData.AdjPosTemp8Row temp8 in _rptData8)
            {
                TypedDataSets.AnalyzeReportsData.AdjPosFinalRow _AdjPosRow = _rptData.NewAdjPosFinalRow();
                _AdjPosRow.ModDate1 = temp8.ModDate1;
                _AdjPosRow.TransDesc1 = temp8.TransDesc1;
                _AdjPosRow.Amount1 = temp8.Amount1;
                _AdjPosRow.BeginDate1 = temp8.BeginDate1;
                _AdjPosRow.EndDate1 = temp8.EndDate1;
                // MaskTin is applied to the cross-reference IDs of these section 3 rows, which are
                // empty strings here.
                _AdjPosRow.XRefID1 = DataUtil.MaskTin(temp8.XRefID1);
                _AdjPosRow.XRefDate1 = temp8.XRefDate1;
                _AdjPosRow.XTaxType1 = temp8.XTaxType1;
                _AdjPosRow.ModDate2 = temp8.ModDate2;
                _AdjPosRow.TranDesc2 = temp8.TranDesc2;
                _AdjPosRow.Amount2 = temp8.Amount2;
                _AdjPosRow.BeginDate2 = temp8.BeginDate2;
                _AdjPosRow.EndDate2 = temp8.EndDate2;
                _AdjPosRow.XRefID2 = DataUtil.MaskTin(temp8.XRefID2);
                _AdjPosRow.XRefDate2 = temp8.XRefDate2;
                _AdjPosRow.XTaxType2 = temp8.XTaxType2;
                _AdjPosRow.RDesc = temp8.RDesc;
                _AdjPosRow.IntBal = temp8.IntBal;
                _AdjPosRow.FromDate = temp8.FromDate;
                _AdjPosRow.ToDate = temp8.ToDate;
                _AdjPosRow.Section = temp8.Section;
                _AdjPosRow.RecNo = temp8.RecNo;
                _AdjPosRow.Added = temp8.Added; ;
                _AdjPosRow.PrintLine = temp8.PrintLine;
                _AdjPosRow.SubSort = temp8.SubSort;
                _rptData.AddAdjPosFinalRow(_AdjPosRow);
            }

            _rptData.AcceptChanges();


            
            // Section 3 rows are numbered first, from 1 upward in the order Select returns them,
            // and the other rows continue the count.
            int recordNo = 1;
            foreach (DataRow rowDT in _rptData.Select("Section=3"))
            {
                TypedDataSets.AnalyzeReportsData.AdjPosFinalRow rw = (TypedDataSets.AnalyzeReportsData.AdjPosFinalRow)rowDT;
                rw.RecNo = recordNo;
                recordNo++;
            }
            // Sections 1 and 2 take the following numbers, so with three section 3 lines the first
            // pairing row gets RecNo 4.
            foreach (DataRow rowDT in _rptData.Select("Section<>3"))
            {
                TypedDataSets.AnalyzeReportsData.AdjPosFinalRow rw = (TypedDataSets.AnalyzeReportsData.AdjPosFinalRow)rowDT;
                rw.RecNo = recordNo;
                recordNo++;
            }

            _rptData.AcceptChanges();                       
            // Final order is Added, then Section, then RecNo: Added 1 transcript rows, then Added
            // 2 section 1 and section 2 move rows, then the Added 3 interest lines last, even
            // though those hold the lowest record numbers.
            DataTable returnDT = new System.Data.DataView(_rptData, "", "added,section,RecNo", DataViewRowState.CurrentRows).ToTable();
            // The returned table gets the name "1" and an RptLink column set to 1 on every row.
            returnDT.TableName = "1";            
            returnDT.Columns.Add("RptLink", typeof(Int32));
            foreach (DataRow drow in returnDT.Rows)
            {
                // MinValue stands for no date on the missing-module and missing-transaction rows,
                // so each of the four date columns is cleared to DBNull.
                if (drow["DateBegin1"] != DBNull.Value && (DateTime)drow["DateBegin1"] == DateTime.MinValue)
                {
                    drow["DateBegin1"] = DBNull.Value;
                }
                if (drow["DateEnd1"] != DBNull.Value && (DateTime)drow["DateEnd1"] == DateTime.MinValue)
                {
                    drow["DateEnd1"] = DBNull.Value;
                }
                if (drow["DateEnd2"] != DBNull.Value && (DateTime)drow["DateEnd2"] == DateTime.MinValue)
                {
                    drow["DateEnd2"] = DBNull.Value;
                }
                if (drow["DateBegin2"] != DBNull.Value && (DateTime)drow["DateBegin2"] == DateTime.MinValue)
                {
                    drow["DateBegin2"] = DBNull.Value;
                }
                drow["RptLink"] = 1;
            }


            // With no rows the user is told there is no data, and the null result makes
            // PrepartData return false.
            if (returnDT.Rows.Count == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "There is no data available for the selected report.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }

            return returnDT;
        }// LoadReportTable()

#endregion private functions

 
        /// <summary>
        /// Returns true when item equals any element of list; an empty list always gives false.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

    }
}
