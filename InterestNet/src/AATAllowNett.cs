using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    public class AATAllowNett : IDisposable
    {
        bool disposed = false;
        IntNetCtrls _IC;
        InterestNetSingleton.IntNetAppObj _ind;
        RunColumn _run;
        Panel _pnlOpt;
        List<int> _moduleList;
        int _runTo;

        AccAnalData.AllowNetDataTable _allowNet;

        public AATAllowNett(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~AATAllowNett()
        {
            Dispose(false);
        }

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


        public List<int> ModuleList
        {
            get { return _moduleList; }
            set { _moduleList = value; }
        }

        public int RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }

        public bool RunTool()
        {
            const string rpttTitle = "Report of Prior Netting";
            const string noAllowTran = "<<No Allowed Netting Transactions Found>>";

            bool retVal = true;

            if (_IC.DMIProc == null) retVal = false;

            if (!retVal)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Required processing data is not available.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return retVal;
            }

            _allowNet = new AccAnalData.AllowNetDataTable();

            dsModule.TranscriptDataTable txnTbl;
            bool foundTV = false;

            foreach (int mod in _moduleList)
            {
                string timeStamp = DateTime.Now.ToLongDateString();
                dsModule.ModuleRow drMod = _IC.DMIModule.Module.FindByModNo(mod);

                txnTbl = new dsModule.TranscriptDataTable();

                txnTbl.Merge(new DataView(_IC.DMIModule.Transcript, "ModNo=" + mod.ToString() + " and TranCD >= 1500 and TranCD <= 1699"
                    , "RefNo", DataViewRowState.CurrentRows).ToTable());
               
                foundTV = false;

                var tvNetDtQry =
                    from tvrow in _IC.DMIProc.TranVal
                    where tvrow.ModNo == mod
                        && (
                            (InList(tvrow.ValCD, new[] {5034, 6201}) && tvrow.sValue == "19980722")
                            || (InList(tvrow.ValCD, new[] {5003, 6256}) && tvrow.sValue == "355")
                        )
                    orderby tvrow.TxnNo, tvrow.ValCD
                    select new { TxnNo = tvrow.TxnNo, ValCD = tvrow.ValCD, sValue = tvrow.sValue };
                    
                int tvCnt = tvNetDtQry.Count();

                if (txnTbl.Count > 0 || tvCnt > 0)
                {
                    var qryPstOn =
                        from drTxn in _IC.DMIModule.Transcript
                        from drTv in tvNetDtQry
                        where drTxn.TxnNo == drTv.TxnNo
                            && drTxn.ModNo == mod
                        select new {
                            IDNo = drMod.IDNo, taxtype = drMod.TaxType, ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(drMod.TaxType).sDesc,
                            nyr = drMod.TaxYear, nmo = drMod.TaxMonth, cyrmo = drMod.TaxYear.ToString() + "/" + drMod.TaxMonth.ToString().PadLeft(2,'0'),
                            cmoddesc = drMod.ModDesc, ModNo = drMod.ModNo, TxnNo = drTxn.TxnNo, refno = drTxn.RefNo, TranCD = drTxn.TranCD,
                            tcdesc = DataUtil.TranCodeFiter(drTxn.TranCD).sDesc, TxnDT = DataUtil.IntDateToDateTime(drTxn.TxnDT), namt = drTxn.TxnAMT,
                            inttodt = new DateTime(1998, 7, 22), cnegconf = "", rpttitle = rpttTitle, filename = _IC.DMIGeneral.FileInfo[0].ClientName,
                            timestamp = timeStamp, xref = ""
                        };

                    foreach (var m in qryPstOn)
                    {
                        AccAnalData.AllowNetRow alNetRow = _allowNet.NewAllowNetRow();

                        alNetRow.IDNo = m.IDNo;
                        alNetRow.taxtype = m.taxtype;
                        alNetRow.ctaxtype = m.ctaxtype;
                        alNetRow.nyr = m.nyr;
                        alNetRow.nmo = m.nmo;
                        alNetRow.cyrmo = m.cyrmo;
                        alNetRow.cmoddesc = m.cmoddesc;
                        alNetRow.ModNo = m.ModNo;
                        alNetRow.TxnNo = m.TxnNo;
                        alNetRow.RefNo = m.refno;
                        alNetRow.TranCD = m.TranCD;
                        alNetRow.tcdesc = m.tcdesc;
                        alNetRow.TxnDT = m.TxnDT;
                        alNetRow.namt = m.namt;
                        alNetRow.inttodt = m.inttodt;
                        alNetRow.cnegconf = m.cnegconf;
                        alNetRow.rpttitle = m.rpttitle;
                        alNetRow.filename = m.filename;
                        alNetRow.timestamp = m.timestamp;
                        alNetRow.xref = m.xref;

                        _allowNet.AddAllowNetRow(alNetRow);
                    }

                    if (_allowNet.Count == 0) foundTV = true;
                }
                else
                {
                    foundTV = true;
                }

                if (foundTV && txnTbl.Count == 0) {
                    AccAnalData.AllowNetRow alNetRow = _allowNet.NewAllowNetRow();

                    alNetRow.IDNo = drMod.IDNo;
                    alNetRow.taxtype = drMod.TaxType;
                    alNetRow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(drMod.TaxType).sDesc;
                    alNetRow.nyr = drMod.TaxYear;
                    alNetRow.nmo = drMod.TaxMonth;
                    alNetRow.cyrmo = drMod.TaxYear.ToString() + "/" + drMod.TaxMonth.ToString().PadLeft(2, '0');
                    alNetRow.cmoddesc = drMod.ModDesc;
                    alNetRow.ModNo = mod;
                    alNetRow.TxnNo = 0;
                    alNetRow.cnegconf = noAllowTran;
                    alNetRow.rpttitle = rpttTitle;
                    alNetRow.filename = _IC.DMIGeneral.FileInfo[0].ClientName;
                    alNetRow.timestamp = timeStamp;

                    _allowNet.AddAllowNetRow(alNetRow);

                }
                else if (txnTbl.Count > 0)
                {
                    int minTxnNo= (int)txnTbl.Compute("min(TxnNo)", "");
                    dsModule.TranscriptRow minTxnRow = txnTbl.FindByModNoTxnNo(mod, minTxnNo);
                    
                    AccAnalData.AllowNetRow alNetRow = _allowNet.NewAllowNetRow();
                    alNetRow.IDNo = drMod.IDNo;
                    alNetRow.taxtype = drMod.TaxType;
                    alNetRow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(drMod.TaxType).sDesc;
                    alNetRow.nyr = drMod.TaxYear;
                    alNetRow.nmo = drMod.TaxMonth;
                    alNetRow.cyrmo = drMod.TaxYear.ToString() + "/" + drMod.TaxMonth.ToString().PadLeft(2, '0');
                    alNetRow.cmoddesc = drMod.ModDesc;
                    alNetRow.ModNo = drMod.ModNo;
                    alNetRow.TxnNo = minTxnRow.TxnNo;
                    alNetRow.RefNo = minTxnRow.RefNo;
                    alNetRow.TranCD = minTxnRow.TranCD;
                    alNetRow.tcdesc = DataUtil.TranCodeFiter(minTxnRow.TranCD).sDesc;
                    alNetRow.TxnDT = DataUtil.IntDateToDateTime(minTxnRow.TxnDT);
                    alNetRow.namt = minTxnRow.TxnAMT;
                    alNetRow.rpttitle = rpttTitle;
                    alNetRow.filename = _IC.DMIGeneral.FileInfo[0].ClientName;
                    alNetRow.timestamp = timeStamp;
                    alNetRow.xref = txnTbl.Count > 1 ? txnTbl.Count.ToString() : "0";

                    _allowNet.AddAllowNetRow(alNetRow);
                }

                _allowNet.AcceptChanges();

                #region Make in list --> Has Value Network Cross Ref

                foreach (AccAnalData.AllowNetRow alNetRow in _allowNet.Select("TranCD = 971 and ModNo=" + mod))
                {
                    StringBuilder combRef = new StringBuilder();

                    DataRow[] _foundRows = _IC.DMIProc.TranVal.Select("ModNo=" + mod + " and TxnNo=" + alNetRow.TxnNo + " and ValCD in (5169,6173)");
                    if (_foundRows.Count() > 0)
                    {
                        combRef.Append(_foundRows[0]["sValue"].ToString() + "   ");
                    }

                    _foundRows = _IC.DMIProc.TranVal.Select("ModNo=" + mod + " and TxnNo=" + alNetRow.TxnNo + " and ValCD in (5171,6177)");
                    if (_foundRows.Count() > 0)
                    {
                        combRef.Append(_foundRows[0]["sValue"].ToString() + "   ");
                    }

                    _foundRows = _IC.DMIProc.TranVal.Select("ModNo=" + mod + " and TxnNo=" + alNetRow.TxnNo + " and ValCD in (5170,6176)");
                    if (_foundRows.Count() > 0)
                    {
                        string taxTypeStr = _foundRows[0]["sValue"].ToString();

                        if (IsNumeric(taxTypeStr)
                            && _ind.StaticINData.TaxType.FindByTaxType(Convert.ToInt32(taxTypeStr)) != null)
                        {
                            combRef.Append(_ind.StaticINData.TaxType.FindByTaxType(Convert.ToInt32(taxTypeStr)).sDesc);
                        }
                    }

                    alNetRow.xref = combRef.ToString();
                }
                #endregion

            }

            _allowNet.AcceptChanges();

            #region set up facts for Rpt Hdr and hdrLn's

                AccAnalData.AllowNetDataTable ds = new AccAnalData.AllowNetDataTable();
                ds.Merge(new DataView(_allowNet, "", "IDNo,taxtype,nyr,nmo,cmoddesc,refno", DataViewRowState.CurrentRows).ToTable());
                ds.Columns.Add("RptLink", typeof(int));

            foreach (AccAnalData.AllowNetRow ln in ds)
            {
                ln["RptLink"] = 1;
                if (!ln.IsTxnDTNull() && ln.TxnDT == DateTime.MinValue)
                {
                    ln.SetTxnDTNull();
                }
            }

            ds.TableName = "1";

            ds.AcceptChanges();


            SetReportRun _setReportRun = new SetReportRun(_IC.MainFrm);
            _setReportRun.ReleaseString = _ind.ExecutingAssemblyVersion;
            _setReportRun.GetHdrTable();
            _setReportRun.dtDet = ds;

            _setReportRun.ReportTitle = rpttTitle;
            _setReportRun.ReportFileName = _ind.Root + "\\allow_nett.rpt";
            _setReportRun.ReportOutPanel = _pnlOpt;
            _setReportRun.HDR1 = "DMI Account Analysis Service";
            _setReportRun.HDR2 = rpttTitle;
            _setReportRun.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();

#if Release
            _setReportRun.SetCopyRight = ReportingUtils.ReportCopyright.MonitorVersion;
#else
            _setReportRun.SetCopyRight = ReportingUtils.ReportCopyright.PERSONALDRAFT;
#endif

            _setReportRun.RunReport();
            _setReportRun.Dispose();

            #endregion

            return true;
        }

        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        private bool IsNumeric(string str)
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[^0-9]");
            return (str.Length > 0) && !re.IsMatch((str.Substring(0,1) == "-" ? str.Substring(1) : str));
        }

    }
}
