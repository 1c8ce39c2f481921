/*
 * Builds the "Full Analysis" report for a set of modules from their Quick Calc scenarios. RunTool
 * keeps only the modules whose issue-type-1 Quick Calcs include issues 1, 2 and 3. It runs an
 * interest computation for each such Quick Calc and turns the net results into rows of one
 * FullAnalysis table, keyed by sec_code, sub_code and cnt_code. Before each computation,
 * LoadQCModTran rebuilds the _qcModule and _qcTranscript fields as a one-module copy with that
 * Quick Calc's overrides applied, and ComputeResults receives those fields, so the two calls must
 * stay paired in that order. Callers set ModuleList, RunTo and PnlOpt before RunTool, which sorts
 * and numbers the rows and passes them to the report runner.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Linq;
using InterestNetSingleton;
using DMICustomMessageBox;
using TypedDataSets;
using ReportingUtils;

namespace InterestNet
{
    /// <summary>
    /// Keeps the working tables of a run in fields; RunTool recreates the result and report tables
    /// on each call, so one instance can be run again.
    /// </summary>
    public class AATFullAnalysis : IDisposable
    {
        #region VARIABLES
        /// <summary>
        /// Shared controls object giving access to the open file's Module, QuickCalc and General
        /// data sets, and to the main form used as owner of message boxes.
        /// </summary>
        private readonly IntNetCtrls _IC;
        /// <summary>
        /// Application singleton supplying static lookup data (tax types, issue list), jurisdiction
        /// and custom interest data, the report folder root and the version string.
        /// </summary>
        private readonly IntNetAppObj _ind;
        private RunColumn _run;
        private Panel _pnlOpt;
        /// <summary>
        /// Module numbers to analyse; must be set before RunTool, which iterates it and also uses
        /// it to choose which tax IDs get counted for section 60.
        /// </summary>
        private System.Collections.Generic.List<int> _moduleList;
        /// <summary>
        /// Integer-encoded date the computations run to; passed to ComputeResults as RunToDate and
        /// converted with DataUtil.IntDateToDateTime for the third header line.
        /// </summary>
        private int _runTo;
        /// <summary>
        /// One row per qualifying Quick Calc, with its computed net result in nettres; only modules
        /// passing the issue 1, 2 and 3 check are merged in.
        /// </summary>
        private AccAnalData.FullResDataTable _result;
        /// <summary>
        /// Per-module scratch table, cleared at the start of each module so the issue check sees
        /// only that module's Quick Calcs.
        /// </summary>
        private AccAnalData.FullResDataTable _resulttmp;
        /// <summary>
        /// Working report: every section row is added here before it is sorted into _report2.
        /// </summary>
        private AccAnalData.FullAnalysisDataTable _report;
        /// <summary>
        /// Sorted copy of _report with an added RptLink column; this is the detail table handed to
        /// the report runner.
        /// </summary>
        private AccAnalData.FullAnalysisDataTable _report2;
        /// <summary>
        /// Per-module scratch for the issue detail rows, cleared for each module so they can be
        /// sorted and numbered before being merged into _report.
        /// </summary>
        private AccAnalData.FullAnalysisDataTable _report3;

        /// <summary>
        /// Single-module copy and its transcript built by LoadQCModTran for the Quick Calc being
        /// computed; both are replaced on every call.
        /// </summary>
        private dsModule.ModuleDataTable _qcModule;
        private dsModule.TranscriptDataTable _qcTranscript;

        /// <summary>
        /// Set once by Dispose(bool); guards against running the disposal body twice.
        /// </summary>
        private bool disposed=false;
        #endregion

        #region PROCEDURES

        /// <summary>
        /// Stores the controls object and fetches the singleton; no data is read until RunTool.
        /// </summary>
        public AATFullAnalysis(IntNetCtrls IC)
        {
            this._IC = IC;
            this._ind = IntNetAppObj.Instance;
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only flips the disposed flag, so the disposing and finalizer paths behave the same.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// Routes to Dispose(false); after an explicit Dispose, SuppressFinalize keeps this from
        /// running.
        /// </summary>
        ~AATFullAnalysis()
        {
            Dispose(false);
        }
        #endregion
        #endregion

        #region PROPERTIES
        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }

        public Panel PnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }

        public System.Collections.Generic.List<int> ModuleList
        {
            get { return _moduleList; }
            set { _moduleList = value; }
        }

        public int RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }
        #endregion

        #region EVENTS
        #endregion

        #region METHODS
        /// <summary>
        /// Returns false after a message box when the file has no Quick Calc data or no module
        /// qualifies, and returns false without a message as soon as any computation reports a
        /// nonzero Success. Returns true once the report has been run.
        /// </summary>
        public bool RunTool()
        {
            //	Check for Quick Calc data.
            if (this._IC.DMIQuickCalc == null)
            {
                DMIMessageBox.Show(this._IC.MainFrm,"No Quick Calc Data is available in the current DMI file.", "No Data", MessageBoxButtons.OK,  MessageBoxIcon.Information);
                return false;
            }
            // All tables are recreated on every call, so rows from an earlier run never carry into
            // this one.
            this._result = new AccAnalData.FullResDataTable();
            this._resulttmp = new AccAnalData.FullResDataTable();
            this._report = new AccAnalData.FullAnalysisDataTable();
            this._report2 = new AccAnalData.FullAnalysisDataTable();
            this._report3 = new AccAnalData.FullAnalysisDataTable();
            int noSuccessful = 0;
            foreach (int modID in this._moduleList)
            {
                _resulttmp.Clear();
                // Only headers with IssType 1 for this module are taken; nettres starts at 0 and
                // is filled in by the computation loop below.
                foreach (DataRow drow in _IC.DMIQuickCalc.QuickCalcsHdr.Select("ModNo=" + modID.ToString() + " and IssType =1"))
                {
                    dsQuickCalc.QuickCalcsHdrRow qch = (dsQuickCalc.QuickCalcsHdrRow)drow;
                    AccAnalData.FullResRow _fulunitrow = _resulttmp.NewFullResRow();
                    _fulunitrow.Client = 1;
                    _fulunitrow.ModNo = modID;
                    _fulunitrow.qcnum = qch.QCNo;
                    _fulunitrow.issnum = qch.IssNo;
                    _fulunitrow.nettres = 0;
                    _resulttmp.AddFullResRow(_fulunitrow);
                }
                _resulttmp.AcceptChanges();

                bool blnAdd, blnAdd2, blnAdd3;
                blnAdd = false;
                blnAdd2 = false;
                blnAdd3 = false;
                // A module qualifies only when issues 1, 2 and 3 all appear among its Quick Calcs.
                // For example, issues {1,2,5} fail for lack of 3, while {1,2,3,7} pass and all
                // four rows, including issue 7, go into _result.
                foreach (DataRow drow in _resulttmp.Select("ModNo=" + modID.ToString(), "issnum"))
                {
                    AccAnalData.FullResRow r = (AccAnalData.FullResRow)drow;
                    if (r.issnum == 1)
                        blnAdd = true;
                    if (r.issnum == 2)
                        blnAdd2 = true;
                    if (r.issnum == 3)
                        blnAdd3 = true;
                }
                if (blnAdd && blnAdd2 && blnAdd3)
                {
                    _result.Merge(_resulttmp);
                }
                else
                    noSuccessful++;
            }


            if (_result.Count == 0)
            {
                DMIMessageBox.Show(this._IC.MainFrm, "None of the selected modules have the required Quick Calcs data sets.  No report can be run.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            _result.AcceptChanges();
            //	ComputeResult is the heart of our tool. All financial interest calc action goes on here.
            foreach (AccAnalData.FullResRow rsltrow in _result)
            {
                // LoadQCModTran must run before ComputeResults is configured, because Quick2Trans
                // and QuickModule read the fields it has just replaced.
                LoadQCModTran(rsltrow.ModNo, rsltrow.qcnum);
                ComputeResults tComp = new ComputeResults(_IC, _IC.DMIModule,_ind.StaticINData,_ind.JurInt,_ind.CustInt);
                try
                {
                    tComp.ModNo = rsltrow.ModNo;
                    tComp.CalcType = CalcTypes.QuickCalc;
                    tComp.ClientNumber = _IC.CurrentFileID;
                    tComp.ProgressBarOn = false;
                    // The run method comes from the jurisdiction definition matching the module's
                    // jurisdiction code; a module or jurisdiction missing from its table would
                    // throw a null reference here.
                    tComp.RunMethId = _ind.JurInt.JurisDef.FindByJurCD(_IC.DMIModule.Module.FindByModNo(rsltrow.ModNo).JurCD).RMNo; 
                    tComp.RunToDate = _runTo;
                    tComp.JurisdictionCode = _IC.DMIModule.Module.FindByModNo(rsltrow.ModNo).JurCD;
                    tComp.Quick2Trans = _qcTranscript;
                    tComp.QuickModule = _qcModule;
                  
                    ArrayList tNotUsed = null;
                    // RunComps takes the list by reference; the list is not read afterwards.
                    tComp.RunComps(ref tNotUsed, false);
                    // Any nonzero Success abandons the whole report at once; the finally block
                    // still disposes the computation.
                    if (tComp.Success != 0)
                    {
                        return false;
                    }
                    else
                    {
                        rsltrow.nettres = tComp.NetResult;
                    }
                }
                finally
                {
                    if(tComp!=null) tComp.Dispose();
                }

            }
                
            _result.AcceptChanges();

            // Distinct over an anonymous type compares by the ModNo value, giving each module
            // once. The query is re-evaluated by every foreach below, which stays consistent
            // because no rows are added to _result after this point.
            var distincModule = (from rsltrow in this._result
                         select new
                         {
                             ModNo = rsltrow.ModNo
                         }).Distinct();
                
            // rec numbers the section 60 rows 1..n in module order.
            int rec = 0;
            foreach (var item in distincModule)
            {
               rec++;
               dsModule.ModuleRow _mrow = _IC.DMIModule.Module.FindByModNo(item.ModNo);
               
                // Net results of the issue 1, 2 and 3 Quick Calcs, or 0 if absent. When a module
                // has several Quick Calcs for one issue, the first row that Select returns is
                // used.
                double dm = _result.Select("ModNo=" + item.ModNo + " and issnum=1").Count() > 0 ? (double)_result.Select("ModNo=" + item.ModNo + " and issnum=1")[0]["nettres"] : 0;
                double dc = _result.Select("ModNo=" + item.ModNo + " and issnum=2").Count() > 0 ? (double)_result.Select("ModNo=" + item.ModNo + " and issnum=2")[0]["nettres"] : 0;
                double dy = _result.Select("ModNo=" + item.ModNo + " and issnum=3").Count() > 0 ? (double)_result.Select("ModNo=" + item.ModNo + " and issnum=3")[0]["nettres"] : 0;
                // Example: issue 1 = 100, issue 2 = 80 and issue 3 = 95 give amt_1 = 100, amt_2 =
                // 80 and amt_3 = 95 - 80 = 15.
                double des = dy - dc;
                AccAnalData.FullAnalysisRow _rpt = _report.NewFullAnalysisRow();
                _rpt.sec_code = 60;
                _rpt.sub_code = 1;
                _rpt.cnt_code = rec;
                _rpt.ModNo = item.ModNo;
                _rpt.IDNo = _mrow.IDNo;
                _rpt.type_desc = _ind.StaticINData.TaxType.FindByTaxType(_mrow.TaxType).sDesc;
                // The month is padded to two digits, so month 3 becomes "03" and periods sort
                // correctly as text.
                _rpt.yrmon = _mrow.TaxYear + "/" + _mrow.TaxMonth.ToString().PadLeft(2, '0');
                _rpt.amt_1 = dm;
                _rpt.amt_2 = dc;
                _rpt.amt_3 = des;
                _report.AddFullAnalysisRow(_rpt);

                // Section 80 sub 1 row for each module starts with issue 2's result in amt_7; its
                // balance columns are filled by the next loop.
                AccAnalData.FullAnalysisRow _rpt2 = _report.NewFullAnalysisRow();
                _rpt2.sec_code = 80;
                _rpt2.sub_code = 1;
                _rpt2.cnt_code = 1;
                _rpt2.ModNo = item.ModNo;
                _rpt2.IDNo = _mrow.IDNo;
                _rpt2.type_desc = _ind.StaticINData.TaxType.FindByTaxType(_mrow.TaxType).sDesc;
                _rpt2.yrmon = _mrow.TaxYear + "/" + _mrow.TaxMonth.ToString().PadLeft(2, '0');
                _rpt2.amt_1 = 0;
                _rpt2.amt_2 = 0;
                _rpt2.amt_3 = 0;
                _rpt2.amt_7 = dc;
                _rpt2.sec8cnt = 0;
                _report.AddFullAnalysisRow(_rpt2);
            }
            _report.AcceptChanges();

            foreach (var item in distincModule)
            {
                DataRow[] qcrows = _result.Select("ModNo=" + item.ModNo + " and issnum=1");
                int baseqc = qcrows.Count() > 0 ? (int)qcrows[0]["qcnum"] : 0;
                dsQuickCalc.QuickCalcsHdrRow bqch = _IC.DMIQuickCalc.QuickCalcsHdr.FindByModNoQCNo(item.ModNo, baseqc);
                // The issue 1 Quick Calc is classed as Open when IssOpen is 1; a missing header
                // counts as Closed.
                string bstat = bqch == null ? "Closed" : (bqch.IssOpen == 1 ? "Open" : "Closed");
                double base_bal = _result.Select("ModNo=" + item.ModNo + " and issnum=1").Count() > 0 ? (double)_result.Select("ModNo=" + item.ModNo + " and issnum=1")[0]["nettres"] : 0;
                foreach (DataRow drow in _report.Select("sec_code=80 and sub_code=1 and ModNo=" + item.ModNo))
                {
                    AccAnalData.FullAnalysisRow rptrow = (AccAnalData.FullAnalysisRow)drow;
                    rptrow.char_1 = "Balance with Interest";
                    rptrow.char_2 = bstat;
                    // The base balance goes into amt_5 when open or into amt_6 when closed, so
                    // amt_5 + amt_6 always equals amt_4.
                    rptrow.amt_4 = base_bal;
                    rptrow.amt_5 = bstat == "Open" ? base_bal : 0;
                    rptrow.amt_6 = bstat == "Open" ? 0 : base_bal;
                }
            }
            _report.AcceptChanges();

            foreach (var item in distincModule)
            {
                dsModule.ModuleRow _mrow = _IC.DMIModule.Module.FindByModNo(item.ModNo);
                _report3.Clear();
                double base_res = _result.Select("ModNo=" + item.ModNo + " and issnum=1").Count() > 0 ? (double)_result.Select("ModNo=" + item.ModNo + " and issnum=1")[0]["nettres"] : 0;
                // Every issue other than 1, 2 and 3 becomes a detail row holding its difference
                // from the issue 1 result, split into amt_2 or amt_3 by its own header's open
                // state. For example, a base of 100 and an open Quick Calc result of 112 give
                // amt_1 = 12, amt_2 = 12 and amt_3 = 0.
                foreach (DataRow drow in _result.Select("ModNo=" + item.ModNo + " and issnum not in (1,2,3)"))
                {
                    AccAnalData.FullResRow rsltrow = (AccAnalData.FullResRow)drow;

                    double dindiff = rsltrow.nettres - base_res;
                    dsQuickCalc.QuickCalcsHdrRow tqch = _IC.DMIQuickCalc.QuickCalcsHdr.FindByModNoQCNo(item.ModNo, rsltrow.qcnum);
                    string tstat = tqch == null ? "Closed" : (tqch.IssOpen == 1 ? "Open" : "Closed");
                    double tdopen = tstat == "Open" ? dindiff : 0;
                    double tdclose = tstat == "Open" ? 0 : dindiff;
                    // The description comes from the static issue list; an unknown issue number
                    // leaves char_1 empty.
                    StaticINData.IssueListRow _incrow = _ind.StaticINData.IssueList.FindByIssueNo(rsltrow.issnum);

                    AccAnalData.FullAnalysisRow _rpt3 = _report3.NewFullAnalysisRow();
                    _rpt3.sec_code = 80;
                    _rpt3.sub_code = 2;
                    _rpt3.cnt_code = 0;
                    _rpt3.ModNo = item.ModNo;
                    _rpt3.IDNo = _mrow.IDNo;
                    _rpt3.type_desc = _ind.StaticINData.TaxType.FindByTaxType(_mrow.TaxType).sDesc;
                    _rpt3.yrmon = _mrow.TaxYear + "/" + _mrow.TaxMonth.ToString().PadLeft(2, '0');
                    _rpt3.amt_1 = dindiff;
                    _rpt3.amt_2 = tdopen;
                    _rpt3.amt_3 = tdclose;
                    _rpt3.char_1 = _incrow==null?"":_incrow.IssueDesc;
                    _rpt3.char_2 = tstat;
                    _report3.AddFullAnalysisRow(_rpt3);
                }

                _report3.AcceptChanges();

                AccAnalData.FullAnalysisDataTable _tretbl = new AccAnalData.FullAnalysisDataTable();

                // Sorting through a DataView by char_1 and copying with ToTable lets cnt_code
                // number this module's detail rows 1..n in description order.
                _tretbl.Merge((new DataView(_report3,"",@"char_1",DataViewRowState.CurrentRows)).ToTable());
                int trec = 0;
                foreach (AccAnalData.FullAnalysisRow rptrow in _tretbl)
                {
                    trec++;
                    rptrow.cnt_code = trec;
                }
                _tretbl.AcceptChanges();
                _report.Merge(_tretbl);
            }
                

            _report.AcceptChanges();
				   
            // Total row per module. Its cnt_code of 99 sorts it after the detail rows; amt_1 holds
            // issue 2's result, amt_2 holds issue 3's, and amt_3 holds their difference.
            foreach (var item in distincModule)
            {
                dsModule.ModuleRow _mrow = _IC.DMIModule.Module.FindByModNo(item.ModNo);
                double res1, res2, resdif;
                res1 = _result.Select("ModNo=" + item.ModNo + " and issnum=3").Count() > 0 ? (double)_result.Select("ModNo=" + item.ModNo + " and issnum=3")[0]["nettres"] : 0;
                res2 =  _result.Select("ModNo=" + item.ModNo + " and issnum=2").Count() > 0 ? (double)_result.Select("ModNo=" + item.ModNo + " and issnum=2")[0]["nettres"] : 0;
                resdif = res2 - res1;                    
                    AccAnalData.FullAnalysisRow _rpt4 = _report.NewFullAnalysisRow();
                    _rpt4.sec_code = 80;
                    _rpt4.sub_code = 2;
                    _rpt4.cnt_code = 99;
                    _rpt4.ModNo = item.ModNo;
                    _rpt4.IDNo = _mrow.IDNo;
                    _rpt4.type_desc = _ind.StaticINData.TaxType.FindByTaxType(_mrow.TaxType).sDesc;
                    _rpt4.yrmon = _mrow.TaxYear + "/" + _mrow.TaxMonth.ToString().PadLeft(2, '0'); ;
                    _rpt4.amt_1 = res2;
                    _rpt4.amt_2 = res1;
                    _rpt4.amt_3 = resdif;
                    _rpt4.char_1 = "Total";
                    _report.AddFullAnalysisRow(_rpt4);
            }
            _report.AcceptChanges();


            foreach (var vmod in distincModule)
            {
                dsModule.ModuleRow _mrow = _IC.DMIModule.Module.FindByModNo(vmod.ModNo);
                // Counts this module's sub 2 rows other than the total. At this point these are
                // only the detail rows, so a cross effect row appears only when there are two or
                // more extra issues.
                var tprow = from t in _report.AsEnumerable()
                            where t.ModNo == vmod.ModNo && t.sec_code == 80 && t.sub_code == 2 && t.cnt_code != 99
                            select new { sec = t.sec_code, sub = t.sub_code };
                if (tprow.Count() >= 2)
                {
                    double amt1=0, amt2=0, amt3=0;

                    // Adds up the parts. The sub 1 row contributes its base balance (amt_4) and
                    // its shares in amt_6 and amt_5, because its amt_1 to amt_3 were set to 0.
                    // Each detail row contributes its difference and its amt_3 and amt_2.
                    foreach (DataRow drow in _report.Select("ModNo=" + vmod.ModNo + " and sec_code=80 and sub_code<>3 and cnt_code<>99"))
                    {
                        AccAnalData.FullAnalysisRow rptrow = (AccAnalData.FullAnalysisRow)drow;
                        if (rptrow.sub_code == 1)
                        {
                            amt1 = amt1 + rptrow.amt_1 + rptrow.amt_4;
                            amt2 = amt2 + rptrow.amt_3 + rptrow.amt_6;
                            amt3 = amt3 + rptrow.amt_2 + rptrow.amt_5;
                        }
                        else if (rptrow.sub_code == 2)
                        {
                            amt1 = amt1 + rptrow.amt_1;
                            amt2 = amt2 + rptrow.amt_3;
                            amt3 = amt3 + rptrow.amt_2;
                        }
                    }
                    double gtotal, gtotalopen, gtotalclosed;
                    gtotal = 0;
                    gtotalopen = 0;
                    gtotalclosed = 0;
                    // Reads back the cnt_code 99 total row, which the previous loop added once per
                    // module.
                    foreach (AccAnalData.FullAnalysisRow rptrow in _report.Select("ModNo=" + vmod.ModNo + " and sec_code=80 and sub_code=2 and cnt_code=99"))
                    {
                        gtotal = rptrow.amt_1;
                        gtotalopen = rptrow.amt_3;
                        gtotalclosed = rptrow.amt_2;
                    }
                    double dtotal, dtotalopen, dtotalclosed;
                    // The cross effect is the total minus the parts. For example, an issue 2
                    // result of 120, an open base of 100 and issue differences of 10 and -5 give
                    // amt1 = 105 and dtotal = 15.
                    dtotal = gtotal - amt1;
                    dtotalopen = gtotalopen - amt2;
                    dtotalclosed = gtotalclosed - amt3;

                    AccAnalData.FullAnalysisRow _rpt5 = _report.NewFullAnalysisRow();
                    _rpt5.sec_code = 80;
                    _rpt5.sub_code = 2;
                    // cnt_code 98 places this row just before the total row once the report is
                    // sorted.
                    _rpt5.cnt_code = 98;
                    _rpt5.ModNo = vmod.ModNo;
                    _rpt5.IDNo = _mrow.IDNo;
                    _rpt5.type_desc = _ind.StaticINData.TaxType.FindByTaxType(_mrow.TaxType).sDesc;
                    _rpt5.yrmon = _mrow.TaxYear + "/" + _mrow.TaxMonth.ToString().PadLeft(2, '0'); ;
                    _rpt5.amt_1 = dtotal;
                    _rpt5.amt_2 = dtotalclosed;
                    _rpt5.amt_3 = dtotalopen;
                    _rpt5.char_1 = "Cross Effect of Issues";
                    _report.AddFullAnalysisRow(_rpt5);
                }
              
            }

            foreach (var item in distincModule)
            {
                dsModule.ModuleRow _mrow = _IC.DMIModule.Module.FindByModNo(item.ModNo);
                dsModule.ModCommRow _comrow = _IC.DMIModule.ModComm.FindByModNo(item.ModNo);
                AccAnalData.FullAnalysisRow _rpt6 = _report.NewFullAnalysisRow();
                _rpt6.sec_code = 80;
                _rpt6.sub_code = 3;
                _rpt6.cnt_code = 1;
                _rpt6.ModNo = item.ModNo;
                _rpt6.IDNo = _mrow.IDNo;
                _rpt6.type_desc = _ind.StaticINData.TaxType.FindByTaxType(_mrow.TaxType).sDesc;
                _rpt6.yrmon = _mrow.TaxYear + "/" + _mrow.TaxMonth.ToString().PadLeft(2, '0');
                // A missing comment row or an empty ExternalComm both produce the same fallback
                // text.
                _rpt6.memo_1 = _comrow == null ? "No module comments." : (_comrow.ExternalComm.Length == 0 ? "No module comments." : _comrow.ExternalComm);
                _report.AddFullAnalysisRow(_rpt6);
            }

            // Numbers each distinct tax ID among the requested modules 1..n; modules dropped by
            // the issue check still take part in this numbering.
            var distinctTaxId = (from smrow in _IC.DMIModule.Module
                                 where _moduleList.Contains(smrow.ModNo)
                                 select new
                                 {
                                     IDNo = smrow.IDNo
                                 }).Distinct();
            Hashtable taxIdCount = new Hashtable();
            int idcnt = 0;
            foreach (var idrow in distinctTaxId)
            {
                idcnt++;
                taxIdCount[idrow.IDNo] = idcnt;
            }
            foreach (DataRow drow in _report.Select("sec_code=60"))
            {
                AccAnalData.FullAnalysisRow rptrow = (AccAnalData.FullAnalysisRow)drow;
                // Every section 60 row belongs to a module from _moduleList, so its IDNo is always
                // a key here and the unboxing cast succeeds.
                rptrow.taxid_cnt = (int)taxIdCount[rptrow.IDNo];
            }

            // Grand totals of the section 60 amounts. Grouping by sec_code under a sec_code == 60
            // filter yields exactly one group, and that group exists because _result was not
            // empty, so ElementAt(0) is safe to read.
            var grandTotals = from rptrow in _report
                              where rptrow.sec_code == 60
                              group rptrow by rptrow.sec_code into grp
                              let amt = grp.Sum(g => g.amt_1)
                              let amt2 = grp.Sum(g => g.amt_2)
                              let amt3 = grp.Sum(g => g.amt_3)
                              select new
                              {
                                  sec = grp.Key,
                                  amount = amt,
                                  amount2 = amt2,
                                  amount3 = amt3
                              };
            AccAnalData.FullAnalysisRow _gtrow = _report.NewFullAnalysisRow();
            _gtrow.sec_code = 61;
            _gtrow.sub_code = 1;
            _gtrow.cnt_code = 1;
            _gtrow.amt_1 = grandTotals.ElementAt(0).amount;
            _gtrow.amt_2 = grandTotals.ElementAt(0).amount2;
            _gtrow.amt_3 = grandTotals.ElementAt(0).amount3;
            _report.AddFullAnalysisRow(_gtrow);

            // First group of section 62 summary rows: one row for each distinct char_4 value of
            // the section 80 sub 1 rows.
            var distinctBalance = (from rptrow in _report
                                   where rptrow.sec_code == 80 && rptrow.sub_code == 1
                                   select new
                                   {
                                       char_4 = rptrow.char_4
                                   }).Distinct();
            double sumamt = 0;
            int sumcnt = 0;
            int distcnt = distinctBalance.Count();
            for (int i = 0; i < distcnt; i++)
            {
                sumcnt++;
                // The expression "(amt_4=0 and amt_7=0) = false" selects rows where amt_4 and
                // amt_7 are not both zero, and their amt_4 values are added.
                foreach (DataRow drow in _report.Select("sec_code=80 and sub_code=1 and (amt_4=0 and amt_7=0)= false"))
                {
                    AccAnalData.FullAnalysisRow rptrow = (AccAnalData.FullAnalysisRow)drow;
                    sumamt += rptrow.amt_4;
                }
                AccAnalData.FullAnalysisRow _sumrow = _report.NewFullAnalysisRow();
                _sumrow.sec_code = 62;
                _sumrow.sub_code = 1;
                _sumrow.cnt_code = sumcnt;
                _sumrow.amt_1 = sumamt;
                _sumrow.char_1 = distinctBalance.ElementAt(i).char_4;
                _report.AddFullAnalysisRow(_sumrow);
            }

            // Second group: one row for each issue description that has a nonzero amt_2 on a
            // detail row (cnt_code below 98), summing amt_2 across all modules;
            // DataUtil.CompareDoubles decides the comparison with 0.
            var distinctIssue = (from rptrow in _report
                                 where rptrow.sec_code == 80 && rptrow.sub_code == 2 && rptrow.cnt_code < 98 && !DataUtil.CompareDoubles(rptrow.amt_2, 0)
                                 select new
                                 {
                                     char_1 = rptrow.char_1
                                 }).Distinct();
            sumamt = 0;
            sumcnt = 0;
            distcnt = distinctIssue.Count();
            for (int i = 0; i < distcnt; i++)
            {
                sumcnt++;
                sumamt = 0;
                // Single quotes are doubled so that a description containing an apostrophe stays a
                // valid filter literal.
                foreach (DataRow drow in _report.Select("sec_code=80 and sub_code=2 and char_1='" + distinctIssue.ElementAt(i).char_1.Replace("'", "''") + "' and amt_2<>0"))
                {
                    AccAnalData.FullAnalysisRow rptrow = (AccAnalData.FullAnalysisRow)drow;
                    sumamt += rptrow.amt_2;
                }
                AccAnalData.FullAnalysisRow _sumrow = _report.NewFullAnalysisRow();
                _sumrow.sec_code = 62;
                _sumrow.sub_code = 1;
                _sumrow.cnt_code = sumcnt;
                _sumrow.amt_1 = sumamt;
                _sumrow.char_1 = distinctIssue.ElementAt(i).char_1;
                _report.AddFullAnalysisRow(_sumrow);
            }

            // Third group totals amt_2 of the cnt_code 98 rows; all of them carry the same "Cross
            // Effect of Issues" label.
            var distinctCross = (from rptrow in _report
                                 where rptrow.sec_code == 80 && rptrow.sub_code == 2 && rptrow.cnt_code == 98
                                 select new
                                 {
                                     char_1 = rptrow.char_1
                                 }).Distinct();
            sumamt = 0;
            // sumcnt restarts in each group, so cnt_code counts within a group, and char_1 tells
            // the section 62 rows apart.
            sumcnt = 0;
            distcnt = distinctCross.Count();
            for (int i = 0; i < distcnt; i++)
            {
                sumcnt++;
                foreach (DataRow drow in _report.Select("sec_code=80 and sub_code=2 and char_1='" + distinctCross.ElementAt(i).char_1.Replace("'", "''") + "'"))
                {
                    AccAnalData.FullAnalysisRow rptrow = (AccAnalData.FullAnalysisRow)drow;
                    sumamt += rptrow.amt_2;
                }
                AccAnalData.FullAnalysisRow _sumrow = _report.NewFullAnalysisRow();
                _sumrow.sec_code = 62;
                _sumrow.sub_code = 1;
                _sumrow.cnt_code = sumcnt;
                _sumrow.amt_1 = sumamt;
                _sumrow.char_1 = distinctCross.ElementAt(i).char_1;
                _report.AddFullAnalysisRow(_sumrow);
            }

            // The report receives rows ordered by section, tax ID, tax type, period, sub section
            // and counter; ToTable copies the sorted view, and Merge loads it into the typed
            // table.
            _report2.Merge((new DataView(_report, @"", @"sec_code,IDNo,type_desc,yrmon,sub_code,cnt_code", DataViewRowState.CurrentRows)).ToTable());
            // Adds an integer RptLink column and sets it to 1 on every row.
            _report2.Columns.Add("RptLink", System.Type.GetType("System.Int32"));
            foreach (AccAnalData.FullAnalysisRow rptrow in _report2)
            {
                rptrow["RptLink"] = 1;
            }
            _report2.TableName = "1";

            _report2.AcceptChanges();

            int rec2 = 0;
            // sec8cnt numbers the section 80 sub 1 rows of the sorted table 1..n.
            foreach (DataRow drow in _report2.Select("sec_code =80 and  sub_code=1"))
            {
                AccAnalData.FullAnalysisRow rptrow = (AccAnalData.FullAnalysisRow)drow;
                rec2++;
                rptrow.sec8cnt = rec2;
            }
            
            _report2.AcceptChanges();
            
            // The header table is prepared before the detail table and titles are assigned;
            // RunReport renders into PnlOpt, and the runner is disposed right after.
            SetReportRun _repsetup = new SetReportRun(_IC.MainFrm);
            _repsetup.ReleaseString = _ind.ExecutingAssemblyVersion;
            _repsetup.GetHdrTable();
            _repsetup.dtDet = _report2;

            _repsetup.ReportTitle = "Full Analysis";
            _repsetup.ReportFileName = _ind.Root + "\\full_analysis.rpt";
            _repsetup.ReportOutPanel = _pnlOpt;
            _repsetup.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;
            _repsetup.HDR2 = "Module Evaluations";
            // The third header line shows the same run-to date that the computations used.
            _repsetup.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString() + ")";
            _repsetup.SetCopyRight = ReportCopyright._2003;
            _repsetup.RunReport();
            _repsetup.Dispose();

            return true;
        }


        /// <summary>
        /// Builds a one-row module table and a transcript table for one Quick Calc. These copy the
        /// module's own data, but the Quick Calc's settings replace the module's wherever its
        /// override flags are set.
        /// </summary>
        private void LoadQCModTran(int modNo, int qcNo)
        {
            this._qcModule = new dsModule.ModuleDataTable();
            this._qcTranscript = new dsModule.TranscriptDataTable();
            dsModule.ModuleRow mmRow = this._qcModule.NewModuleRow();
            // qHdr and origRow are dereferenced without checks. RunTool passes numbers taken from
            // QuickCalcsHdr rows, so the header exists, and the module row must exist for the same
            // module number.
            dsQuickCalc.QuickCalcsHdrRow qHdr = this._IC.DMIQuickCalc.QuickCalcsHdr.FindByModNoQCNo(modNo, qcNo);
            dsModule.ModuleRow origRow = this._IC.DMIModule.Module.FindByModNo(modNo);
            mmRow.ModNo = origRow.ModNo;
            mmRow.JurCD = origRow.JurCD;
            mmRow.IDNo = origRow.IDNo;
            mmRow.TaxType = origRow.TaxType;
            mmRow.TaxYear = origRow.TaxYear;
            mmRow.TaxMonth = origRow.TaxMonth;
            mmRow.ModStatus = origRow.ModStatus;
            mmRow.ViewSel = origRow.ViewSel;
            mmRow.IntNo = origRow.IntNo;
            mmRow.DataSrc = origRow.DataSrc;
            mmRow.ModDesc = origRow.ModDesc;
            mmRow.TCList = origRow.TCList;
            mmRow.TCConverted = origRow.TCConverted;
            // When the Quick Calc overrides them (OverHG = 1), the ten Gatt and Hot settings come
            // from its header; otherwise all ten are copied from the module.
            if (qHdr.OverHG == 1)
            {
                mmRow.GattOn = qHdr.GattOn;
                mmRow.GattDT = qHdr.GattDT;
                mmRow.GattAmount = qHdr.GattAmount;
                mmRow.HotOn = qHdr.HotOn;
                mmRow.HotDT = qHdr.HotDT;
                mmRow.HotAmount = qHdr.HotAmount;
                mmRow.GattMeth = qHdr.GattMeth;
                mmRow.HotMeth = qHdr.HotMeth;
                mmRow.ResetHot = qHdr.ResetHot;
                mmRow.Hot2DT = qHdr.Hot2DT;
            }
            else
            {
                mmRow.GattOn = origRow.GattOn;
                mmRow.GattDT = origRow.GattDT;
                mmRow.GattAmount = origRow.GattAmount;
                mmRow.HotOn = origRow.HotOn;
                mmRow.HotDT = origRow.HotDT;
                mmRow.HotAmount = origRow.HotAmount;
                mmRow.GattMeth = origRow.GattMeth;
                mmRow.HotMeth = origRow.HotMeth;
                mmRow.ResetHot = origRow.ResetHot;
                mmRow.Hot2DT = origRow.Hot2DT;
            }
            mmRow.NetOverDT = origRow.NetOverDT;
            mmRow.NetUnderDT = origRow.NetUnderDT;
            mmRow.OtherDT = origRow.OtherDT;
            mmRow.TaxStatus = origRow.TaxStatus;
            mmRow.ASED = origRow.ASED;
            mmRow.RDD = origRow.RDD;
            mmRow.AAReviewDT = origRow.AAReviewDT;
            mmRow.ArchiveStatus = origRow.ArchiveStatus;
            mmRow.NetPotUnder = origRow.NetPotUnder;
            mmRow.NetPotOver = origRow.NetPotOver;
            mmRow.ComputedBal = origRow.ComputedBal;
            mmRow.LastRunDT = origRow.LastRunDT;
            mmRow.ClaimDT = origRow.ClaimDT;
            mmRow.ClaimOf = origRow.ClaimOf;
            mmRow.ClaimAllowedDT = origRow.ClaimAllowedDT;
            mmRow.ClaimStatus = origRow.ClaimStatus;
            mmRow.IRSTaxStatus = origRow.IRSTaxStatus;
            mmRow.TxnSOL = origRow.TxnSOL;
            this._qcModule.AddModuleRow(mmRow);

            System.Collections.Generic.List<int> qlist = new System.Collections.Generic.List<int>();
            // Transaction numbers are first gathered from this Quick Calc's detail rows; numbers
            // with no matching transcript row are skipped below.
            foreach (DataRow tTxnsrow in _IC.DMIQuickCalc.QuickCalcsDet.Select("ModNo=" + modNo.ToString() + " and QCNo=" + qcNo.ToString()))
            {
                dsQuickCalc.QuickCalcsDetRow tTxn = (dsQuickCalc.QuickCalcsDetRow)tTxnsrow;
                qlist.Add(tTxn.TxnNo);
            }
            foreach (int qno in qlist)
            {
                dsModule.TranscriptRow tRow = this._IC.DMIModule.Transcript.FindByModNoTxnNo(modNo, qno);
                if (tRow != null)
                {
                    // This lookup uses the same module, Quick Calc and transaction number that
                    // produced qno, so the detail row is found.
                    dsQuickCalc.QuickCalcsDetRow tTxn = this._IC.DMIQuickCalc.QuickCalcsDet.FindByModNoQCNoTxnNo(modNo, qcNo, qno);
                    dsModule.TranscriptRow nTRow = this._qcTranscript.NewTranscriptRow();
                    nTRow.ModNo = tRow.ModNo;
                    nTRow.TxnNo = tRow.TxnNo;
                    nTRow.Added = tRow.Added;
                    nTRow.TranCD = tRow.TranCD;
                    nTRow.TxnDT = tRow.TxnDT;
                    nTRow.TxnAMT = tRow.TxnAMT;
                    if (tTxn.Override == 1)
                    {
                        // With an override, Include is inverted into Excluded: Include = 1 gives
                        // Excluded = 0, and any other Include value gives 1; the adjustment and
                        // suspension dates also come from the detail.
                        nTRow.Excluded = tTxn.Include == 1 ? 0 : 1;
                        nTRow.AdjDT = tTxn.AdjDT;
                        nTRow.SuspDT = tTxn.SuspDT;
                    }
                    else
                    {
                        // Without an override, the transcript's own flag is reduced to 0 or 1, so
                        // Excluded = 2 becomes 1.
                        nTRow.Excluded = tRow.Excluded == 0 ? 0 : 1;
                        nTRow.AdjDT = tRow.AdjDT;
                        nTRow.SuspDT = tRow.SuspDT;
                    }
                    nTRow.CancelTxnNo = tRow.CancelTxnNo;
                    nTRow.RefNo = tRow.RefNo;
                    nTRow.TranType = tRow.TranType;
                    nTRow.XrefTaxID = tRow.XrefTaxID;
                    nTRow.XrefYR = tRow.XrefYR;
                    nTRow.XrefMO = tRow.XrefMO;
                    nTRow.XrefTaxType = tRow.XrefTaxType;
                    nTRow.XrefModDesc = tRow.XrefModDesc;
                    nTRow.XrefTxnNo = tRow.XrefTxnNo;
                    // ExcludeCD follows the same override flag as Excluded, so the exclusion flag
                    // and its code always come from the same source.
                    if (tTxn.Override == 1)
                    {
                        nTRow.ExcludeCD = tTxn.ExclCD;
                    }
                    else
                    {
                        nTRow.ExcludeCD = tRow.ExcludeCD;
                    }
                    nTRow.ReduceGATT = tRow.ReduceGATT;
                    nTRow.SuspCD = tRow.SuspCD;
                    nTRow.StatExpDT = tRow.StatExpDT;
                    nTRow.DMIAdded = tRow.DMIAdded;
                    nTRow.Comment = tRow.Comment;
                    nTRow.AbbrComment = tRow.AbbrComment;
                    nTRow.DataSrce = tRow.DataSrce;
                    nTRow.SOLStartDT = tRow.SOLStartDT;
                    nTRow.SOLStartAMT = tRow.SOLStartAMT;
                    nTRow.IRSSOL = tRow.IRSSOL;
                    nTRow.SOLComment = tRow.SOLComment;
                    nTRow.PaymentRefund = tRow.PaymentRefund;
                    this._qcTranscript.AddTranscriptRow(nTRow);
                }
            }
            // Both tables are committed so their rows are in the Unchanged state when
            // ComputeResults receives them.
            this._qcModule.AcceptChanges();
            this._qcTranscript.AcceptChanges();
        }

        #endregion
    }
}
