/*
 * Builds a cross-reference analysis report from the loaded modules. RunTool has XrefPrepData
 * prepare paired transaction rows for each module with a tax year of 1900 or later, and collects
 * due dates from transactions coded 150. It then assigns each row a report category by testing a
 * fixed sequence of conditions against a tolerance read from SystemDefaults. Rows outside category
 * 10 are formatted, modules with no such row get a placeholder row, and the sorted table goes to
 * SetReportRun. SystemDefaults must be assigned and _IC.DMIProc must be non-null before RunTool is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;
using ReportingUtils;
using TypedDataSets;
using InterestNetSingleton;

namespace InterestNet
{
  public class AATNewXRefRep : IDisposable
  {
    /// <summary>
    /// Dispose(bool) only sets this flag, so a second Dispose or the finalizer returns at once.
    /// </summary>
    private bool disposed;

    private IntNetCtrls _IC;
    /// <summary>
    /// Singleton that supplies the static XRefCodes and TaxType tables, the root folder and the
    /// version string used by RunTool.
    /// </summary>
    private IntNetAppObj _ind;

    private RunColumn _run;
    private Panel _pnlOpt;
    private List<int> _moduleList;

    private int _runTo;
    /// <summary>
    /// RunTool reads the ScreenAmt2 parameter from this table as its amount tolerance, so it must
    /// be set first.
    /// </summary>
    private AccAnalData.SystemDefaultsDataTable _systemDefaults;

    public AATNewXRefRep(IntNetCtrls IC)
    {
      _IC = IC;
      _ind = IntNetAppObj.Instance;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      if (disposed) 
      {
        return;
      }

      disposed = true;
    }

    ~AATNewXRefRep()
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

    public AccAnalData.SystemDefaultsDataTable SystemDefaults
    {
      get { return _systemDefaults; }
      set { _systemDefaults = value; }
    }

    /// <summary>
    /// Returns false only when processing data is missing; it returns true whether or not a report
    /// was shown.
    /// </summary>
    public bool RunTool()
    {
      List<int> moduleList = new List<int>();
      foreach (dsModule.ModuleRow row in _IC.DMIModule.Module)
      {
        moduleList.Add(row.ModNo);
      }
     
      if (_IC.DMIProc == null)
      {
        DMIMessageBox.Show("Processing data required.", "Error:  Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return false;
      }

      // Rows whose absolute Amount does not exceed this tolerance skip every category test except
      // the amount test's companions, ending as category 10 unless categories 4 or 7 do not apply
      // either.
      double modTol = _systemDefaults.FindByParameter((int)SysDefParams.ScreenAmt2).FloatValue;

      // Position code for PrepData: 1 for the first module, 9 for the last, 5 otherwise; count
      // advances for skipped modules too, so with three modules the codes are 1, 5, 9, and a
      // single module gets 9.
      int test = 0;

      AccAnalData.DueDatesDataTable ddates = new AccAnalData.DueDatesDataTable();
      AccAnalData.DueDatesRow row2;

      AccAnalData.XRefTemp1DataTable xrTemp1 = new AccAnalData.XRefTemp1DataTable();
      // XrefPrepData is disposed once its XrTemp1 rows have been merged into the local table.
      using (XrefPrepData xrefData = new XrefPrepData(_IC))
      {
        int count = 0;
        foreach (int Module in moduleList)
        {
          count++;
          if (_IC.DMIModule.Module.FindByModNo(Module).TaxYear >= 1900)
          {
            test = (count == moduleList.Count) ? 9 : ((count == 1) ? 1 : 5);
            xrefData.PrepData(Module, test);
          }
        }
        xrTemp1.Merge(xrefData.XrTemp1);
      } // done with xrefdata

      // for unmatched we need due dates, so here they are

      foreach (int Module in moduleList)
      {
        // A module gets a due-date row only if it has a code 150 transaction; the first such row's
        // AdjDT is used when nonzero, otherwise its TxnDT.
        if (_IC.DMIModule.Transcript.Select("ModNo= " + Module.ToString() + " and TranCD=150").Length > 0)
        {
          row2 = ddates.NewDueDatesRow();
          row2.ModNo = Module;
          row2.TaxID = _IC.DMIModule.Module.FindByModNo(Module).IDNo;
          row2.TaxYear = _IC.DMIModule.Module.FindByModNo(Module).TaxYear;
          row2.TaxMonth = _IC.DMIModule.Module.FindByModNo(Module).TaxMonth;
          row2.TaxType = _IC.DMIModule.Module.FindByModNo(Module).TaxType;

          int txnDt = (int)_IC.DMIModule.Transcript.Select("ModNo= " + Module.ToString() + " and TranCD=150")[0]["TxnDT"];
          int adjDt = (int)_IC.DMIModule.Transcript.Select("ModNo= " + Module.ToString() + " and TranCD=150")[0]["AdjDT"];
          if (adjDt == 0)
          {
            row2.DueDate = DataUtil.IntDateToDateTime(txnDt);
          }
          else
          {
            row2.DueDate = DataUtil.IntDateToDateTime(adjDt);
          }
          
          ddates.AddDueDatesRow(row2);
        }
      }

      // When no rows were prepared, control falls through to the no-data message, which still
      // returns true.
      if (xrTemp1.Count > 0) 
      {
        int prt_cat;
        object catdesc;
        DateTime usedt;
        DateTime UseXrdt;
        DateTime txndue;
        DateTime txndueAdj;
        DataRow[] dueDr;
        bool transMatch;

        AccAnalData.XRefTemp1DataTable temp1 = new AccAnalData.XRefTemp1DataTable();
        // The excluded codes here are the ones named in the report's second header line.
        foreach (DataRow dr in xrTemp1.Select("TranCD not in (830,836,710,716)"))
        {
          AccAnalData.XRefTemp1Row row1 = (AccAnalData.XRefTemp1Row)dr;
          temp1.ImportRow(row1);
        }
        temp1.AcceptChanges();

        foreach (AccAnalData.XRefTemp1Row tRow1 in temp1) 
        {
          // Category fields are cleared before the assignment loop so every row starts at 0.
          tRow1.prtCat = 0;
          tRow1.catDesc = "";
        }
        temp1.AcceptChanges();

        // get a list of all xref code pairs
        List<int> cl = new List<int>();
        foreach (StaticINData.XRefCodesRow rowc in _ind.StaticINData.XRefCodes)
        {
          // Each pair is keyed as Code1 * 1000 + Code2, e.g. 662 and 822 give 662822; keys stay
          // distinct only while Code2 is below 1000.
          cl.Add((rowc.Code1 * 1000) + rowc.Code2);
        }

        foreach (AccAnalData.XRefTemp1Row row1 in temp1) // first loop to assign report category codes.
        {
          prt_cat = 0;
          catdesc = "";

          // DateTime.MinValue marks an unset adjusted date, so the transaction date is used
          // instead.
          usedt = (row1.useAdjDt == DateTime.MinValue) ? row1.TxnDt : row1.useAdjDt;
          UseXrdt = (row1.XrAdjDt == DateTime.MinValue) ? row1.XrTxnDt : row1.XrAdjDt;
          
          txndue = DateTime.MinValue;
          txndueAdj = DateTime.MinValue;
          // Both due dates stay DateTime.MinValue when no due-date row matches, which keeps the
          // category 6 test from firing on that side.
          if (ddates.FindByModNo(row1.ModNo) != null) { txndue = ddates.FindByModNo(row1.ModNo).DueDate; }
          dueDr = ddates.Select("TaxID='" + row1.XrTaxID + "' and TaxType=" + row1.XrTypeNo.ToString() + " and TaxYear = " + row1.XRYear + " and TaxMonth=" + row1.XrMonth);
          if (dueDr.Count() > 0) { txndueAdj = (DateTime)dueDr[0]["DueDate"]; }
          
          transMatch = false;
          // Since && binds tighter than ||, the first five codes match when either side carries
          // the code and is included; the 702 and 822 pair needs both sides included.
          if (row1.TranCD == 662 && row1.useInclude || row1.XrTranCD == 662 && row1.XrUseInc) { transMatch = true; }                
          else if (row1.TranCD == 652 && row1.useInclude || row1.XrTranCD == 652 && row1.XrUseInc) { transMatch = true; }
          else if (row1.TranCD == 642 && row1.useInclude || row1.XrTranCD == 642 && row1.XrUseInc) { transMatch = true; }
          else if (row1.TranCD == 682 && row1.useInclude || row1.XrTranCD == 682 && row1.XrUseInc) { transMatch = true; }
          else if (row1.TranCD == 672 && row1.useInclude || row1.XrTranCD == 672 && row1.XrUseInc) { transMatch = true; }
          else if (row1.TranCD == 702 && row1.useInclude && row1.XrTranCD == 822 && row1.XrUseInc) { transMatch = true; }
          else if (row1.TranCD == 822 && row1.useInclude && row1.XrTranCD == 702 && row1.XrUseInc) { transMatch = true; }
          else { transMatch = false; }

          // Every later test requires prt_cat == 0, so the first category assigned is final; rows
          // included in both modules stop here at 10.
          if (prt_cat == 0 && row1.useInclude && row1.XrUseInc) { prt_cat = 10; } // included in both modules, change category to on-report

          if (prt_cat == 0)
          {
            // Incomplete cross-reference data over tolerance becomes category 1, unless transMatch
            // holds, in which case the next block sets 10.
            if (row1.XrTaxID.Length == 0 || row1.XRYear == 0 || row1.XrMonth == 0 || row1.XrTypeNo == 0) // xref code not filled in correctly
            {
              if (Math.Abs(row1.Amount) > modTol && !transMatch)
              {
                prt_cat = 1;
              }
            }
          }

          if (prt_cat == 0)
          {
            if (row1.XrTaxID.Length == 0 || row1.XRYear == 0 || row1.XrMonth == 0 || row1.XrTypeNo == 0) // xref code not filled in correctly
            {
              if (Math.Abs(row1.Amount) > modTol) // check transaction amount against tolerance
              {
                if (transMatch)
                {
                  prt_cat = 10; // change category to on-report
                }
              }
            }
          }
          
          // Missing cross-reference module follows the same pattern: 2 without transMatch, 10 with
          // it.
          if (prt_cat == 0 && row1.XrModNo == 0 && Math.Abs(row1.Amount) > modTol && !transMatch) // no xref module
          {
            prt_cat = 2;
          }
          
          if (prt_cat == 0 && row1.XrModNo == 0 && Math.Abs(row1.Amount) > modTol) // check transaction amount against tolerance
          {
            if (transMatch)
            {
              prt_cat = 10; // change category to on-report
            }
          }
          
          // Missing cross-reference code: 3 without transMatch, 10 with it.
          if (prt_cat == 0 && row1.XrTranCD == 0 && Math.Abs(row1.Amount) > modTol && !transMatch) // xref code not found in mod
          {
            prt_cat = 3;
          }
          
          if (prt_cat == 0 && row1.XrTranCD == 0 && Math.Abs(row1.Amount) > modTol) // check transaction amount against tolerance
          {
            if (transMatch)
            {
              prt_cat = 10; // change category to on-report
            }
          }

          // Exact floating-point test, not blocked by transMatch: Amount 100 with XrAmount -100
          // passes, but XrAmount -99.99 gives category 4.
          if (prt_cat == 0 && (row1.Amount * -1.00) != row1.XrAmount && Math.Abs(row1.Amount) > modTol) // amounts should match in opposite signs 
          {
            prt_cat = 4;
          }
          
          // Effective dates are compared, so an adjusted date on either side overrides its
          // transaction date.
          if (prt_cat == 0 && usedt != UseXrdt && Math.Abs(row1.Amount) > modTol && !transMatch) // dates should match 
          {
            prt_cat = 5;
          }

          if (prt_cat == 0)
          {
            // Category 6 when either effective date falls before its module's due date.
            if (usedt < txndue || UseXrdt < txndueAdj)
            {
              if (Math.Abs(row1.Amount) > modTol && !transMatch)
              {
                prt_cat = 6;
              }
            }
          }
          // Category 7 when the code pair is absent from XRefCodes in both orders; transMatch does
          // not block this test.
          if (prt_cat == 0 && !cl.Contains((row1.TranCD * 1000) + row1.XrTranCD) && !cl.Contains((row1.XrTranCD * 1000) + row1.TranCD) && Math.Abs(row1.Amount) > modTol)
          {
            prt_cat = 7;
          }

          // Rows passing every test, or within tolerance, are kept off the report.
          if (prt_cat == 0)
          {
            prt_cat = 10;
          }

          switch (prt_cat)
          {
            case 1: catdesc = "Incomplete or Non-Existent X-Ref Data"; break;
            case 2: catdesc = "X-Ref Module is Not in the Client"; break;
            case 3: catdesc = "Transaction is Not Found in X-Ref Module"; break;
            case 4: catdesc = "Amount Inconsistency Between X-Ref Transactions"; break;
            case 5: catdesc = "Date Inconsistency Between X-Ref Transactions"; break;
            case 6: catdesc = "Transaction or X-Ref Transaction Date Prior to Corresponding Due Date"; break;
            case 7: catdesc = "Code Inconsistency Between X-Ref Transactions"; break;
            case 10: catdesc = "Link Not to Be Listed on Report for Evaluation"; break;
            default: catdesc = "Error in Category Assignment"; break;
          }
          row1.prtCat = prt_cat;
          row1.catDesc = catdesc.ToString();
        }
        temp1.AcceptChanges();

        AccAnalData.XRefTemp1DataTable xrTemp2 = new AccAnalData.XRefTemp1DataTable();
        if (temp1.Count > 0)
        {
          // Only categorized rows reach the report; each gets display fields filled before it is
          // copied.
          foreach (DataRow dr in temp1.Select("prtCat<>10"))
          {
            AccAnalData.XRefTemp1Row row = (AccAnalData.XRefTemp1Row)dr;
            row.Rec_ID = row.RefNo.ToString();
            // A blank Xr_RecID marks a row with no cross-reference transaction number.
            row.Xr_RecID = (row.XRefTxnNo == 0) ? "" : row.XxRefNo.ToString();
            // One include mark then the exclusion code; included with code 0 gives "X" followed by
            // three spaces.
            row.INCL = ((row.useInclude == true) ? "X" : " ") + ((row.exclCode == 0) ? "   " : row.exclCode.ToString());
            row.X_INCL = ((row.XrUseInc == true) ? "X" : " ") + ((row.XrExclCode == 0) ? "   " : row.XrExclCode.ToString());
            row.Period = new DateTime(row.TaxYear, row.TaxMonth, 1);

            // The guard keeps new DateTime from throwing on unset or out-of-range cross-reference
            // year and month.
            if (DataUtil.Between(row.XRYear, 1945, 2099) && DataUtil.Between(row.XrMonth, 1, 12))
            {
              row.Xr_Period = new DateTime(row.XRYear, row.XrMonth, 1);
            }

            row.Prt_type = row.TypeDesc;
            row.Prt_XrType = (row.IsXrTypeDescNull()) ? "" : row.XrTypeDesc;
            row.RptLink = 1;
            if (_IC.DMIModule.Module.FindByModNo(row.ModNo) != null)
            {
              row.ModDesc = _IC.DMIModule.Module.FindByModNo(row.ModNo).ModDesc;
            }

            if (_IC.DMIModule.Module.FindByModNo(row.XrModNo) != null)
            {
              row.Xr_ModDesc = _IC.DMIModule.Module.FindByModNo(row.XrModNo).ModDesc;
            }
            xrTemp2.ImportRow(row);
          }
          xrTemp2.AcceptChanges();

          // Each module with tax year 1900 or later and no reported row gets a placeholder row, so
          // it still appears on the report.
          foreach (int Module in moduleList)
          {
            if (_IC.DMIModule.Module.FindByModNo(Module).TaxYear >= 1900)
            {
              if (xrTemp2.Select("ModNo=" + Module.ToString()).Length == 0)
              {
                dsModule.ModuleRow modRow = _IC.DMIModule.Module.FindByModNo(Module);
                AccAnalData.XRefTemp1Row newRow = xrTemp2.NewXRefTemp1Row();
                newRow.ModNo = Module;
                newRow.IDNo = modRow.IDNo;
                newRow.Prt_type = _ind.StaticINData.TaxType.FindByTaxType(modRow.TaxType).sDesc;
                newRow.Period = new DateTime(modRow.TaxYear, modRow.TaxMonth, 1);
                newRow.ModDesc = modRow.ModDesc;
                newRow.RptLink = 1;
                xrTemp2.AddXRefTemp1Row(newRow);
              }
            }
          }
          xrTemp2.AcceptChanges();

          AccAnalData.XRefTemp1DataTable data = new AccAnalData.XRefTemp1DataTable();
          // Sorted by IDNo, Period, TaxMonth, prtCat and TxnNo; DateTime.MinValue dates are set to
          // null so the detail table carries no MinValue placeholders.
          foreach (DataRow dr in xrTemp2.Select(string.Empty, "IDNo,Period,TaxMonth,prtCat,TxnNo"))
          {
            AccAnalData.XRefTemp1Row row = (AccAnalData.XRefTemp1Row)dr;
            if (!row.IsTxnDtNull() && row.TxnDt == DateTime.MinValue) { row.SetTxnDtNull(); }
            if (!row.IsuseAdjDtNull() && row.useAdjDt == DateTime.MinValue) { row.SetuseAdjDtNull(); }
            if (!row.IsXrTxnDtNull() && row.XrTxnDt == DateTime.MinValue) { row.SetXrTxnDtNull(); }
            if (!row.IsXrAdjDtNull() && row.XrAdjDt == DateTime.MinValue) { row.SetXrAdjDtNull(); }
            if (!row.IsPeriodNull() && row.Period == DateTime.MinValue) { row.SetPeriodNull(); }
            if (!row.IsXr_PeriodNull() && row.Xr_Period == DateTime.MinValue) { row.SetXr_PeriodNull(); }
            data.ImportRow(row);
          }
          data.AcceptChanges();
          data.TableName = "1";
          
          // GetHdrTable must run before dtHdr is read.
          SetReportRun objReport = new SetReportRun(_IC.MainFrm);
          objReport.ReleaseString = _ind.ExecutingAssemblyVersion;
          objReport.GetHdrTable();
          objReport.dtDet = data;
          AnalyzeReportsData.HdrDataTable dt = objReport.dtHdr;
          AnalyzeReportsData.HdrRow row1 = (AnalyzeReportsData.HdrRow)dt.Rows[0];

          objReport.ReportTitle = "Cross Reference Analysis Report";
          objReport.ReportFileName = _ind.Root + "\\Xref_report.rpt";
          objReport.ReportOutPanel = _pnlOpt;
          objReport.HDR1 = "Cross Reference Research Report";
          // Tolerance is shown with grouping and two decimals, a negative one in parentheses, e.g.
          // 1234.5 prints as 1,234.50.
          objReport.HDR2 = "Excluding Transaction Codes 830/836/710/716 - minimum amount of " + modTol.ToString("#,#.00;(#,#.00)");
          objReport.HDR3 = _IC.DMIGeneral.FileInfo[0].FileName;
          objReport.SetCopyRight = ReportCopyright.R2003;
          objReport.RunReport();
          objReport.Dispose();
          
          return true;
        }
      }

      // Reached when nothing was prepared or every prepared row had an excluded code.
      DMIMessageBox.Show(_IC.MainFrm, "There are no transactions that fit the report criteria.  No report will be displayed.", "Account Analysis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      return true;
    }
  }
}
