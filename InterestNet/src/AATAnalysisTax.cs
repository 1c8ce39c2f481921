/*
 * Builds an analysis-of-tax report for the modules in ModuleList from their transcript
 * transactions, or, when Run is Run2, one Form 2285 data row per module. RunTool makes three
 * passes over the modules and fills the shared _tax table: transaction rows (rep_code 1), per-date
 * running balances (rep_code 2), and placeholder rows for modules with no data (rep_code 3).
 * Form2285 reads the sorted rep_code 1 and 2 rows back to fill the form columns, and it records
 * problem modules in over6CBMods and noDataMods for the warning messages. Callers set ModuleList,
 * SystemDefaults, Run, PnlOpt and RunTo before calling RunTool.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DMICustomMessageBox;
using ReportingUtils;
using TypedDataSets;
using System.Windows.Forms;
using MSDataSet = System.Data;

namespace InterestNet
{
  public class AATAnalysisTax : IDisposable
  {
    #region Class Memebers

    /// <summary>
    /// Only Dispose(bool) reads and sets this flag; no resources are released.
    /// </summary>
    private bool disposed = false;
    private IntNetCtrls _IC;
    private InterestNetSingleton.IntNetAppObj _ind;

    private RunColumn _run;
    private Panel _pnlOpt;
    private List<int> _moduleList;
    /// <summary>
    /// Modules that Form2285 found with more than six carryback entries; they get no form row and
    /// are listed in a warning after the Run2 report.
    /// </summary>
    private List<int> over6CBMods = new List<int>();
    /// <summary>
    /// Modules that Form2285 found with no rep_code 2 balance rows; they are listed in a warning
    /// after the Run2 report.
    /// </summary>
    private List<int> noDataMods = new List<int>();
    /// <summary>
    /// Integer-encoded date, converted with DataUtil.IntDateToDateTime only for the analysis
    /// report's third header line.
    /// </summary>
    private int _runTo;
    /// <summary>
    /// Working table for all report rows: rep_code 1 holds transaction or replacement pairs,
    /// rep_code 2 holds per-date amounts and balances, and rep_code 3 marks a module with no rows.
    /// </summary>
    private AccAnalData.AnalysisTaxDataTable _tax;
    /// <summary>
    /// Pairs of replaced transaction (TxnNo) and replacement (Split_TxnNo) for the module being
    /// processed; it is cleared at the start of each module.
    /// </summary>
    private AccAnalData.SplitTaxDataTable _split;
    /// <summary>
    /// Per-date totals for one module at a time, cleared for each module in the second pass.
    /// </summary>
    private AccAnalData.DateAmountDataTable _dateAmount;
    private AccAnalData.SystemDefaultsDataTable _systemDefaults;
    /// <summary>
    /// Form 2285 rows; created only on the Run2 path, before Form2285 is called for each module.
    /// </summary>
    private AccAnalData.Form2285dataDataTable _frm;



    #endregion

    #region Con - Des
    /// <summary>
    /// Stores the controls object and takes the application singleton; the properties must still be
    /// set before RunTool.
    /// </summary>
    public AATAnalysisTax(IntNetCtrls IC)
    {
      _IC = IC;
      _ind = InterestNetSingleton.IntNetAppObj.Instance;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only marks the instance as disposed; both the public Dispose and the finalizer end up here.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposed != true)
      {
        disposed = true;
      }
    }


    ~AATAnalysisTax()
    {
      Dispose(false);
    }

    #endregion


    #region Properties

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
    #endregion

    #region Methods

    /// <summary>
    /// Returns true on both paths; any exception from the lookups propagates to the caller.
    /// FindByParameter must find ReportHdr3, or reading StringValue throws.
    /// </summary>
    public bool RunTool()
    {
      string reportHeader3 = _systemDefaults.FindByParameter((int)SysDefParams.ReportHdr3).StringValue;

      _tax = new AccAnalData.AnalysisTaxDataTable();
      _split = new AccAnalData.SplitTaxDataTable();
      _dateAmount = new AccAnalData.DateAmountDataTable();
      
      // 1-based position of the module in _moduleList; it is the first sort key later, so the
      // report follows the list order and not ModNo.
      int moduleSort = 0;
      foreach (int item in _moduleList)
      {
        dsModule.ModuleRow rw = _IC.DMIModule.Module.FindByModNo(item);

       
        moduleSort++;
        // Example: IDNo, three spaces, TaxYear 2019, "/", TaxMonth 3 padded to "03", three spaces,
        // and the tax type description.
        object rowHdr = rw.IDNo + "   " + rw.TaxYear.ToString() + "/" + rw.TaxMonth.ToString().PadLeft(2, '0') + "   " + _ind.StaticINData.TaxType.FindByTaxType(rw.TaxType).sDesc;
        //so we can use the tie split backs together
        dsModule.TranscriptDataTable tbl = new dsModule.TranscriptDataTable();

        // tbl is refilled for each replaced transaction with the rows that follow it, and the
        // replacement columns below are looked up in it. tblFilt keeps the listed codes with
        // nonzero amounts, zero-amount 290/291/300/301 rows that are both excluded and added, and
        // every 150 row, ordered by RefNo so that replacements sit right after the row they
        // replace.
        dsModule.TranscriptDataTable tblFilt = new dsModule.TranscriptDataTable();
        tblFilt.Merge(new DataView(_IC.DMIModule.Transcript, "ModNo=" + item.ToString() + " and ((TranCD in (150,290,291,294,295,298,299,300,301,304,305,308,309) and TxnAMT<>0) or (TranCD in (300,301,290,291) and Excluded = 1 and Added=1 and TxnAMT=0.00) OR TranCD = 150)", "RefNo", DataViewRowState.CurrentRows).ToTable());

        // Clearing here keeps the duplicate check below limited to this module's pairs.
        _split.Clear();

        int countSplits = 0;
        double sumofSplitTxns = 0.00;
        foreach (dsModule.TranscriptRow txnRow in tblFilt)
        {

          // use_incl is true when the transaction is marked Excluded; rec_source is true when it
          // was Added.
          bool use_incl = txnRow.Excluded == 1;
          bool rec_source = txnRow.Added == 1;

          // Reset for each row, so countSplits decides whether this row is written as pairs or as
          // a single row.
          countSplits = 0;
          // Skips a row that is already recorded as a replacement, so it appears only in the
          // s-columns of the row it replaces and not again on its own.
          if (_split.Select("Split_TxnNo=" + txnRow.TxnNo.ToString()).Length <= 0)
          {
            // Only ExcludeCD 105 rows that are also excluded look for replacements.
            if (txnRow.ExcludeCD == 105)
            {

              if (use_incl == true)
              {
                sumofSplitTxns = 0.00;
                tbl.Clear();
                // Candidates are the filtered rows with a larger RefNo, in RefNo order.
                tbl.Merge(new DataView(tblFilt, "RefNo > " + txnRow.RefNo, "RefNo", DataViewRowState.CurrentRows).ToTable());
                foreach (dsModule.TranscriptRow splitRow in tbl)
                {
                  // The scan stops at the first row that was not added or whose code is outside
                  // the list, so only a contiguous run of added rows counts as replacements.
                  if (splitRow.Added == 0) { break; }
                  if (InList(splitRow.TranCD, new int[] { 150, 290, 291, 294, 295, 298, 299, 300, 301, 304, 305, 308, 309, 1115, 1111, 1010, 1011 }) == false) { break; }
                  if (splitRow.Added == 1)
                  {
                    // Codes 1010 and 1011 do not end the run, but they are neither summed nor
                    // paired.
                    if (InList(splitRow.TranCD, new int[] { 1010, 1011 }) == false)
                    {
                      sumofSplitTxns += splitRow.TxnAMT;
                      _split.AddSplitTaxRow(txnRow.TxnNo, splitRow.TxnNo);
                      countSplits++;
                    }
                  }
                }

                // Example: 100.00 replaced by 60.00 and 40.00 sums to 100.00, so no message
                // appears. On a mismatch the user is told, and processing still continues.
                if (txnRow.TxnAMT != sumofSplitTxns)
                {
                  DMIMessageBox.Show(_IC.MainFrm, "The totals for a set of replaced txns do not add up.  The report will be run anyway, but the data should be verified - module = " + rowHdr.ToString(), "Verify Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

              }

            }

            // With replacements, one rep_code 1 row is written per pair, in the order the pairs
            // were added.
            if (countSplits > 0)
            {
              int cnt = 0;
              foreach (DataRow dr in _split.Select("TxnNo=" + txnRow.TxnNo.ToString()))
              {
                AccAnalData.SplitTaxRow splitRow = (AccAnalData.SplitTaxRow)dr;

                cnt++;

                AccAnalData.AnalysisTaxRow newTaxRow = _tax.NewAnalysisTaxRow();
                newTaxRow.RefNo = txnRow.RefNo;
                newTaxRow.ExcludeCD = txnRow.ExcludeCD;
                newTaxRow.ModNo = txnRow.ModNo;
                newTaxRow.Mod_Sort = moduleSort;
                newTaxRow.Mod_Desc = rowHdr.ToString();
                newTaxRow.rep_code = 1;
                newTaxRow.txnNo = txnRow.TxnNo;

                newTaxRow.rec_source = rec_source;
                newTaxRow.TranCD = txnRow.TranCD;
                newTaxRow.tcdesc = DataUtil.TranCodeFiter(txnRow.TranCD).sDesc + (txnRow.AbbrComment.Length > 0 ? "\r" + txnRow.AbbrComment : "");
                newTaxRow.TxnDT = DataUtil.IntDateToDateTime(txnRow.TxnDT);
                // Only the first pair carries the replaced amount, so the total is not counted
                // more than once. Example: 100 replaced by 60 and 40 gives the rows 100/60 and
                // 0/40.
                newTaxRow.TxnAMT = cnt == 1 ? txnRow.TxnAMT : 0.00;
                newTaxRow.use_incl = use_incl;

                newTaxRow.AdjDT = DataUtil.IntDateToDateTime(txnRow.AdjDT);
                newTaxRow.SuspDT = DataUtil.IntDateToDateTime(txnRow.SuspDT);
                // The interest date is AdjDT, unless AdjDT equals DateTime.MinValue, in which case
                // TxnDT is used; the s-side does the same at sInt_date.
                newTaxRow.int_Date = newTaxRow.AdjDT == DateTime.MinValue ? newTaxRow.TxnDT : newTaxRow.AdjDT;

                // The replacement's fields come from tbl by ModNo and TxnNo; tbl still holds this
                // row's followers, because it was filled in this same iteration.
                newTaxRow.sTxnNo = tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).TxnNo;
                newTaxRow.srec_source = tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).Added == 1;
                newTaxRow.sTranCD = tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).TranCD;
                newTaxRow.sTcdesc = DataUtil.TranCodeFiter(newTaxRow.sTranCD).sDesc + (tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).AbbrComment.Length > 0 ? "\r" + tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).AbbrComment : "");
                newTaxRow.sTxnDT = DataUtil.IntDateToDateTime(tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).TxnDT);
                newTaxRow.sTxnAMT = tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).TxnAMT;
                newTaxRow.sUse_incl = tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).Excluded == 1;

                newTaxRow.sAdjDT = DataUtil.IntDateToDateTime(tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).AdjDT);
                newTaxRow.sSuspDT = DataUtil.IntDateToDateTime(tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).SuspDT);
                newTaxRow.sInt_date = newTaxRow.sAdjDT == DateTime.MinValue ? newTaxRow.sTxnDT : newTaxRow.sAdjDT;
                newTaxRow.sRefNo = tbl.FindByModNoTxnNo(rw.ModNo, splitRow.split_TxnNo).RefNo;
                // Numbers the pairs from 1, so s_Cnt 1 marks the row that carries TxnAMT.
                newTaxRow.s_Cnt = cnt;
                _tax.AddAnalysisTaxRow(newTaxRow);
              }
            }
            else
            {
              // Without replacements a single row is written; its s-columns stay unset and
              // ExcludeCD is not copied.
              AccAnalData.AnalysisTaxRow newTaxRow = _tax.NewAnalysisTaxRow();
              newTaxRow.RefNo = txnRow.RefNo;
              newTaxRow.ModNo = txnRow.ModNo;
              newTaxRow.Mod_Sort = moduleSort;
              newTaxRow.Mod_Desc = rowHdr.ToString();
              newTaxRow.rep_code = 1;
              newTaxRow.txnNo = txnRow.TxnNo;

              newTaxRow.rec_source = rec_source;
              newTaxRow.TranCD = txnRow.TranCD;
              newTaxRow.tcdesc = DataUtil.TranCodeFiter(txnRow.TranCD).sDesc + (txnRow.AbbrComment.Length > 0 ? "\r" + txnRow.AbbrComment : "");
              newTaxRow.TxnDT = DataUtil.IntDateToDateTime(txnRow.TxnDT);
              newTaxRow.TxnAMT = txnRow.TxnAMT;
              newTaxRow.use_incl = use_incl;

              newTaxRow.AdjDT = DataUtil.IntDateToDateTime(txnRow.AdjDT);
              newTaxRow.SuspDT = DataUtil.IntDateToDateTime(txnRow.SuspDT);
              newTaxRow.int_Date = newTaxRow.AdjDT == DateTime.MinValue ? newTaxRow.TxnDT : newTaxRow.AdjDT;
              newTaxRow.s_Cnt= 1;
              _tax.AddAnalysisTaxRow(newTaxRow);

            }
          }
        }

      }

      _tax.AcceptChanges();


      // Second pass: the rep_code 1 rows just built become per-date amounts and a running balance
      // for each module.
      moduleSort = 0;
      foreach (int item in _moduleList)
      {
        dsModule.ModuleRow rw = _IC.DMIModule.Module.FindByModNo(item);

        _dateAmount.Clear();

        moduleSort++;

        // Unlike the other two passes, this header has no spaces between the month and the tax
        // type description, so rep_code 2 rows carry a slightly different Mod_Desc.
        object rowHdr = rw.IDNo + "   " + rw.TaxYear.ToString() + "/" + rw.TaxMonth.ToString().PadLeft(2, '0') + _ind.StaticINData.TaxType.FindByTaxType(rw.TaxType).sDesc;

        DateTime dt = DateTime.MinValue;
        double amt = 0.00;
        // Takes rows that are not excluded, using their own amount and date, and excluded rows
        // whose replacement is not excluded, using the replacement's amount and date. Rows without
        // a replacement have a null sTxnNo and fail that second test.
        foreach (DataRow dr in _tax.Select("ModNo=" + item.ToString() + " and (use_incl=false or (sTxnNo<>0 and sUse_incl = false))"))
        {
          AccAnalData.AnalysisTaxRow taxRow = (AccAnalData.AnalysisTaxRow)dr;

          if (taxRow.use_incl == false)
          {
            amt = taxRow.TxnAMT;
            dt = taxRow.int_Date;

          }
          else
          {
            amt = taxRow.sTxnAMT;
            dt = taxRow.sInt_date;
          }

          // Amounts on the same date are combined. Example: 100 and -30, both dated 4/15, become
          // one row of 70.
          if (_dateAmount.FindByAmtDate(dt) == null)
          {
            _dateAmount.AddDateAmountRow(dt, amt, 0.00);
          }
          else
          {
            AccAnalData.DateAmountRow amtRow = _dateAmount.FindByAmtDate(dt);
            amtRow.amount += amt;
          }
        }

        _dateAmount.AcceptChanges();

        // Walks the dates in ascending order. Example: 100 on 1/1 and -30 on 3/1 give balances of
        // 100 and then 70. TxnAMT holds the day's amount and sTxnAMT holds the balance.
        double bal = 0;

        foreach (DataRow dr in _dateAmount.Select("", "AmtDate"))
        {
          AccAnalData.DateAmountRow row = (AccAnalData.DateAmountRow)dr;

          bal += row.amount;
          row.bal = bal;

          AccAnalData.AnalysisTaxRow newrow = _tax.NewAnalysisTaxRow();
          newrow.ModNo = rw.ModNo;
          newrow.Mod_Sort = moduleSort;
          newrow.Mod_Desc = rowHdr.ToString();
          newrow.rep_code = 2;
          newrow.txnNo = 0;
          newrow.TxnDT = row.AmtDate;
          newrow.TxnAMT = row.amount;
          newrow.sTxnAMT = row.bal;
          _tax.AddAnalysisTaxRow(newrow);

        }

        _dateAmount.AcceptChanges();
      }


      _tax.AcceptChanges();

      //Add in modules that have no data
      moduleSort = 0;
      // Third pass: any module still without rows gets a rep_code 3 row, so it still appears in
      // the report.
      foreach (int item in _moduleList)
      {
        dsModule.ModuleRow rw = _IC.DMIModule.Module.FindByModNo(item);
        moduleSort++;

        if (_tax.Select("ModNo=" + item.ToString()).Length <= 0)
        {
          object rowHdr = rw.IDNo + "   " + rw.TaxYear.ToString() + "/" + rw.TaxMonth.ToString().PadLeft(2, '0') + "   " + _ind.StaticINData.TaxType.FindByTaxType(rw.TaxType).sDesc;
          AccAnalData.AnalysisTaxRow newrow = _tax.NewAnalysisTaxRow();
          newrow.ModNo = rw.ModNo;
          newrow.Mod_Sort = moduleSort;
          newrow.Mod_Desc = rowHdr.ToString();
          newrow.rep_code = 3;
          _tax.AddAnalysisTaxRow(newrow);
        }

      }

      _tax.AcceptChanges();

      AccAnalData.AnalysisTaxDataTable tblSort = new AccAnalData.AnalysisTaxDataTable();
      // Sorted copy: list order, then rep_code, then RefNo and TxnDT within each group.
      tblSort.Merge(new DataView(_tax, "", "Mod_Sort,rep_code,RefNo,TxnDT", DataViewRowState.CurrentRows).ToTable());

      // Every row gets RptLink 1.
      tblSort.Columns.Add("RptLink", typeof(int));
      foreach (AccAnalData.AnalysisTaxRow row in tblSort)
      {
        row["RptLink"] = 1;
        // DateTime.MinValue dates are set to null, so the report shows them blank instead of as a
        // minimum date.
        if (row.IsTxnDTNull() == false)
          if (row.TxnDT == DateTime.MinValue) { row.SetTxnDTNull(); }

        if (row.IsAdjDTNull() == false)
          if (row.AdjDT == DateTime.MinValue) { row.SetAdjDTNull(); }

        if (row.Isint_DateNull() == false)
          if (row.int_Date == DateTime.MinValue) { row.Setint_DateNull(); }

        if (row.IsSuspDTNull() == false)
          if (row.SuspDT == DateTime.MinValue) { row.SetSuspDTNull(); }

        if (row.IssTxnDTNull() == false)
          if (row.sTxnDT == DateTime.MinValue) { row.SetsTxnDTNull(); }

        if (row.IssAdjDTNull() == false)
          if (row.sAdjDT == DateTime.MinValue) { row.SetsAdjDTNull(); }

        if (row.IssInt_dateNull() == false)
          if (row.sInt_date == DateTime.MinValue) { row.SetsInt_dateNull(); }

        if (row.IssSuspDTNull() == false)
          if (row.sSuspDT == DateTime.MinValue) { row.SetsSuspDTNull(); }
      }

      // On the Run2 path only the Form 2285 report runs, and the method returns before the
      // analysis report.
      if (_run == RunColumn.Run2)
      {
        _frm = new AccAnalData.Form2285dataDataTable();
        foreach (int item in _moduleList)
        {
          Form2285(tblSort, item);
        }

        // The report receives a copy named "1", as on the analysis path.
        DataTable reportData = (DataTable)_frm.Copy();
        reportData.TableName = "1"; // temp data table name

        SetReportRun report = new SetReportRun(_IC.MainFrm);
        report.GetHdrTable();
        report.ReportTitle = "Form 2285";
        report.NoHdrTblRequired = true;
        report.dtDet = reportData;
        report.ReportFileName = _ind.Root + "\\rpt_2285_0213.rpt";
        report.ReportOutPanel = _pnlOpt;
        report.RunReport();
        report.Dispose();

        // The warnings are shown after the report has run.
        if (over6CBMods.Count > 0)
        {
          StringBuilder sb = new StringBuilder();
          for (int i = 0; i < over6CBMods.Count; i++)
          {
            dsModule.ModuleRow mod = _IC.DMIModule.Module.FindByModNo(over6CBMods[i]);
            sb.Append("\t" + mod.IDNo + "  " + _ind.StaticINData.TaxType.FindByTaxType(mod.TaxType).sDesc + "  " + mod.TaxYear.ToString().PadLeft(4, '0') + "/" + mod.TaxMonth.ToString().PadLeft(2, '0') + mod.ModDesc + "\n");
          }

          DMIMessageBox.Show(_IC.MainFrm, "The following modules have carrybacks in excess of 6 tax years\n\n" + sb.ToString() + "\n\nIRS Form 2285 cannot be automatically generated for modules with this characteristic.\nThey have been omitted from the report run and should be filled-in manually.", "Module Carrayback Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        if (noDataMods.Count > 0)
        {
          StringBuilder sb = new StringBuilder();
          for (int i = 0; i < noDataMods.Count; i++)
          {
            dsModule.ModuleRow mod = _IC.DMIModule.Module.FindByModNo(noDataMods[i]);
            sb.Append("\t" + mod.IDNo + "  " + _ind.StaticINData.TaxType.FindByTaxType(mod.TaxType).sDesc + "  " + mod.TaxYear.ToString().PadLeft(4, '0') + "/" + mod.TaxMonth.ToString().PadLeft(2, '0') + mod.ModDesc  + "\n");
          }
          DMIMessageBox.Show(_IC.MainFrm, "The following modules have no tax data to report\n\n" + sb.ToString(), "No Tax Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        return true;
      }

      tblSort.TableName = "1"; // temp data table name
      tblSort.AcceptChanges();


      // Analysis report path: it uses the sorted table, with the client name, the run-to date and
      // ReportHdr3 as headers and footer.
      SetReportRun report1 = new SetReportRun(_IC.MainFrm);
      report1.ReleaseString = _ind.ExecutingAssemblyVersion;
      report1.GetHdrTable();
      report1.dtDet = tblSort;
      report1.ReportTitle = "Analyis of Tax Report";
      report1.ReportFileName = _ind.Root + "\\analysis_tax.rpt";
      report1.ReportOutPanel = _pnlOpt;
      report1.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;
      report1.HDR2 = "Analysis of Tax Report";
      report1.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();
      report1.SetCopyRight = ReportingUtils.ReportCopyright.Diversified_Software_Specialists_Inc_2003;
      report1.Foot1 = reportHeader3;
      report1.RunReport();
      report1.Dispose();
      return true;
    }

    /// <summary>
    /// Builds one Form 2285 row for a module from the sorted report rows. The earliest rep_code 2
    /// balance fills line A, each later balance becomes a carryback column, and the last balance
    /// fills line H. It appends the row to _frm or records the module in one of the problem lists.
    /// </summary>
    private void Form2285(AccAnalData.AnalysisTaxDataTable tax, int modNo)
    {
      bool over6Carryback = false;
      bool NoTaxData = false;

      string prepName = _systemDefaults.FindByParameter((int)SysDefParams.PrepName).StringValue;
      string prepNumber = _systemDefaults.FindByParameter((int)SysDefParams.PrepNum).StringValue;


      AccAnalData.Form2285dataRow newRow = _frm.NewForm2285dataRow();
      newRow.TaxpayerName = _IC.DMIModule.TIN.FindByIDNo(_IC.DMIModule.Module.FindByModNo(modNo).IDNo).TPName;
      // The tax year end is the last day of TaxMonth; for example, 2019 and 6 give 6/30/2019. A
      // TaxMonth outside 1 to 12 throws.
      newRow.TaxYearEnd = new DateTime(_IC.DMIModule.Module.FindByModNo(modNo).TaxYear, _IC.DMIModule.Module.FindByModNo(modNo).TaxMonth, 1).AddMonths(1).AddDays(-1);
      newRow.ModNo = modNo;
      newRow.PrepDate = DateTime.Now;
      newRow.TIN = _IC.DMIModule.Module.FindByModNo(modNo).IDNo;
      StaticINData.TaxTypeRow drTT = _ind.StaticINData.TaxType.FindByTaxType(_IC.DMIModule.Module.FindByModNo(modNo).TaxType);

      newRow.PrepName = prepName;
      newRow.PrepNumber = prepNumber;

      // With no balance rows, no form row is added and the module is recorded as having no data.
      if (tax.Select("ModNo = " + modNo.ToString() + " and  rep_code=2").Length == 0)
        NoTaxData = true;
      else
      {
        AccAnalData.AnalysisTaxRow row7 = (AccAnalData.AnalysisTaxRow)tax.Select("ModNo = " + modNo.ToString() + " and  rep_code=2", "TxnDT")[0];
        newRow.CAL7 = row7.sTxnAMT;
        // When the module has a 150 row, the first one found supplies line A8.
        if (tax.Select("ModNo = " + modNo.ToString() + " and TranCD=150").Length > 0)
        {
          AccAnalData.AnalysisTaxRow row8 = (AccAnalData.AnalysisTaxRow)tax.Select("ModNo = " + modNo.ToString() + " and TranCD=150")[0];
          newRow.CAL8 = row8.TxnAMT;
        }
        newRow.CAL9 = newRow.CAL7 - newRow.CAL8;
        newRow.CAL11 = newRow.CAL9 + newRow.CAL10;

        List<Carryback> cBack = new List<Carryback>();
        // Only indexes with a following balance proceed, so n balances produce n-1 carryback
        // entries, starting from the second balance.
        for (int i = 0; i < tax.Select("ModNo = " + modNo.ToString() + " and rep_code=2", "TxnDT").Count(); i++)
        {
          if (tax.Select("ModNo = " + modNo.ToString() + " and rep_code=2", "TxnDT").Count() > i + 1)
          {
            DateTime dt = DateTime.MinValue;
            Carryback cb = new Carryback();
            AccAnalData.AnalysisTaxRow row = (AccAnalData.AnalysisTaxRow)tax.Select("ModNo = " + modNo.ToString() + " and rep_code=2", "TxnDT")[i + 1];
            dt = row.TxnDT;
            cb.row7 = row.sTxnAMT;
            cb.YearEnd = TaxYearEnd(dt, drTT);

            if (i == 0)
            {
              cb.row8 = newRow.CAL7;
            }
            else
            {
              cb.row8 = cBack[i - 1].row7;
            }

            cb.row9 = cb.row7 - cb.row8;

            if (tax.Select("ModNo = " + modNo.ToString() + " and rep_code=1 and TranCD in (294,295) and AdjDT = '" + dt.Month.ToString() + "/" + dt.Day.ToString() + "/" + dt.Year + "'").Length > 0)
            {
              AccAnalData.AnalysisTaxRow row10 = (AccAnalData.AnalysisTaxRow)tax.Select("ModNo = " + modNo.ToString() + " and rep_code=1 and TranCD in (294,295) and AdjDT = '" + dt.Month.ToString() + "/" + dt.Day.ToString() + "/" + dt.Year + "'", "TranCD desc")[0];
              cb.row10 = row10.TxnAMT * -1;
            }
            cb.row11 = cb.row9 + cb.row10;
            cBack.Add(cb);
          }
        }

        // With more than six entries, no row is added.
        if (cBack.Count > 6)
        {
          over6Carryback = true;
        }
        else
        {
          // Exactly six entries fill columns B to G; fewer fill from C onward and leave B empty.
          if (cBack.Count == 6)
          {
            for (int i = 0; i < cBack.Count; i++)
            {
              if (i == 0)
              {
                newRow.CBDate = cBack[i].YearEnd;
                newRow.CBL7 = cBack[i].row7;
                newRow.CBL8 = cBack[i].row8;
                newRow.CBL9 = cBack[i].row9;
                newRow.CBL10 = cBack[i].row10;
                newRow.CBL11 = cBack[i].row11;
              }
              else if (i == 1)
              {
                newRow.CCDate = cBack[i].YearEnd;
                newRow.CCL7 = cBack[i].row7;
                newRow.CCL8 = cBack[i].row8;
                newRow.CCL9 = cBack[i].row9;
                newRow.CCL10 = cBack[i].row10;
                newRow.CCL11 = cBack[i].row11;
              }
              else if (i == 2)
              {
                newRow.CDDate = cBack[i].YearEnd;
                newRow.CDL7 = cBack[i].row7;
                newRow.CDL8 = cBack[i].row8;
                newRow.CDL9 = cBack[i].row9;
                newRow.CDL10 = cBack[i].row10;
                newRow.CDL11 = cBack[i].row11;
              }
              else if (i == 3)
              {
                newRow.CEdate = cBack[i].YearEnd;
                newRow.CEL7 = cBack[i].row7;
                newRow.CEL8 = cBack[i].row8;
                newRow.CEL9 = cBack[i].row9;
                newRow.CEL10 = cBack[i].row10;
                newRow.CEL11 = cBack[i].row11;
              }
              else if (i == 4)
              {
                newRow.CFDate = cBack[i].YearEnd;
                newRow.CFL7 = cBack[i].row7;
                newRow.CFL8 = cBack[i].row8;
                newRow.CFL9 = cBack[i].row9;
                newRow.CFL10 = cBack[i].row10;
                newRow.CFL11 = cBack[i].row11;
              }
              else if (i == 5)
              {
                newRow.CGDate = cBack[i].YearEnd;
                newRow.CGL7 = cBack[i].row7;
                newRow.CGL8 = cBack[i].row8;
                newRow.CGL9 = cBack[i].row9;
                newRow.CGL10 = cBack[i].row10;
                newRow.CGL11 = cBack[i].row11;
              }
            }
          }
          else
          {
            for (int i = 0; i < cBack.Count; i++)
            {
              if (i == 0)
              {
                newRow.CCDate = cBack[i].YearEnd;
                newRow.CCL7 = cBack[i].row7;
                newRow.CCL8 = cBack[i].row8;
                newRow.CCL9 = cBack[i].row9;
                newRow.CCL10 = cBack[i].row10;
                newRow.CCL11 = cBack[i].row11;
              }
              else if (i == 1)
              {
                newRow.CDDate = cBack[i].YearEnd;
                newRow.CDL7 = cBack[i].row7;
                newRow.CDL8 = cBack[i].row8;
                newRow.CDL9 = cBack[i].row9;
                newRow.CDL10 = cBack[i].row10;
                newRow.CDL11 = cBack[i].row11;
              }
              else if (i == 2)
              {
                newRow.CEdate = cBack[i].YearEnd;
                newRow.CEL7 = cBack[i].row7;
                newRow.CEL8 = cBack[i].row8;
                newRow.CEL9 = cBack[i].row9;
                newRow.CEL10 = cBack[i].row10;
                newRow.CEL11 = cBack[i].row11;
              }
              else if (i == 3)
              {
                newRow.CFDate = cBack[i].YearEnd;
                newRow.CFL7 = cBack[i].row7;
                newRow.CFL8 = cBack[i].row8;
                newRow.CFL9 = cBack[i].row9;
                newRow.CFL10 = cBack[i].row10;
                newRow.CFL11 = cBack[i].row11;
              }
              else if (i == 4)
              {
                newRow.CGDate = cBack[i].YearEnd;
                newRow.CGL7 = cBack[i].row7;
                newRow.CGL8 = cBack[i].row8;
                newRow.CGL9 = cBack[i].row9;
                newRow.CGL10 = cBack[i].row10;
                newRow.CGL11 = cBack[i].row11;
              }
            }
          }

          //line H
          int cnt = tax.Select("ModNo = " + modNo.ToString() + " and rep_code=2", "TxnDT").Count();
          AccAnalData.AnalysisTaxRow latestRow = (AccAnalData.AnalysisTaxRow)tax.Select("ModNo = " + modNo.ToString() + " and rep_code=2", "TxnDT")[cnt - 1];
          newRow.CHL7 = latestRow.sTxnAMT;
          newRow.CHL8 = newRow.CAL8;
          newRow.CHL9 = newRow.CHL7 - newRow.CHL8;
          double tempCB = 0.00;
          // Line H10 sums whichever carryback line-10 values were set, treating unset ones as
          // zero.
          tempCB += (newRow.IsCCL10Null() ? 0.00 : newRow.CCL10);
          tempCB += (newRow.IsCDL10Null() ? 0.00 : newRow.CDL10);
          tempCB += (newRow.IsCEL10Null() ? 0.00 : newRow.CEL10);
          tempCB += (newRow.IsCFL10Null() ? 0.00 : newRow.CFL10);
          tempCB += (newRow.IsCGL10Null() ? 0.00 : newRow.CGL10);
          tempCB += (newRow.IsCBL10Null() ? 0.00 : newRow.CBL10);
          newRow.CHL10 = tempCB;

          newRow.CHL11 = newRow.CHL9 + newRow.CHL10;

          _frm.AddForm2285dataRow(newRow);
        }
      }

      // Problem modules are recorded only after the row logic, and only one of the two flags can
      // be set.
      if (over6Carryback)
      {
        over6CBMods.Add(modNo);
      }

      if (NoTaxData)
      {
        noDataMods.Add(modNo);
      }

    }

    /// <summary>
    /// Maps a balance date to a tax year end, using the tax type's DueDay and DueMonth; when both
    /// are zero, the date is returned unchanged.
    /// </summary>
    private DateTime TaxYearEnd(DateTime rdd, StaticINData.TaxTypeRow drTT)
    {
      DateTime da, mth, daddmy;
      if (drTT.DueDay == 0 & drTT.DueMonth == 0)
      {
        return rdd;
      }
      else if (drTT.DueDay == 15)
      {
        // DueDay 15: go back DueMonth-1 months, then 15 days. Example: 4/15/2020 with DueMonth 4
        // gives 1/15/2020, then 12/31/2019. Because the year is after 2015 and the month is not
        // June, it steps back one more month to 11/30/2019.
        DateTime mth1 = rdd.AddMonths((drTT.DueMonth - 1) * -1);
        da = (mth1.AddDays(drTT.DueDay * (-1)));
        if (da.Year > 2015)
          if (da.Month != 6 || da.Year >= 2026)
            da = da.AddMonths(-1);
        return da;
      }
      else if (drTT.DueDay == 31)
      {
        // DueDay 31: go back DueMonth-1 months and then 31 days, and return the last day of the
        // month reached.
        DateTime mth1 = rdd.AddMonths((drTT.DueMonth - 1) * -1);
        mth = (mth1.AddDays(drTT.DueDay * (-1)));
        DateTime one = new DateTime(mth.Year, mth.Month, 1);
        DateTime mthae1 = one.AddMonths(1);
        return mthae1.AddDays(-1);
      }
      else
      {
        // Any other DueDay gives the last day of the month before rdd; for example, 3/10/2021
        // gives 2/28/2021.
        DateTime mth1 = rdd.AddMonths(-1);
        daddmy = new DateTime(mth1.Year, mth1.Month, 1);
        return daddmy.AddMonths(1).AddDays(-1);
      }
    }


    /// <summary>
    /// Membership test through LINQ Contains with the default equality.
    /// </summary>
    private bool InList<T>(T item, T[] list)
    {
      return list.Contains(item);
    }

    #endregion

    /// <summary>
    /// One carryback column of the form: row7 is the balance, row8 the previous balance, row9 their
    /// difference, row10 the reversed 294/295 amount, and row11 is row9 plus row10.
    /// </summary>
    private class Carryback
    {
      public DateTime YearEnd;
      public double row7;
      public double row8;
      public double row9;
      public double row10;
      public double row11;
    }

  }
}
