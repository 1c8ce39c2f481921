using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TypedDataSets;
using DMICustomMessageBox;

namespace InterestNet
{
  /// <summary>
  /// Prepares the data for the summary of results report.
  /// </summary>
  /// 
  public class PrepSumRes : IDisposable
  {
    // Flag: Has Dispose already been called? 
    bool disposed = false;

    #region class-level variables
    private DataTable _rptDet;
    private int _repNo;
    private int _jurCD;
    private InterestNetSingleton.IntNetAppObj _ind = InterestNetSingleton.IntNetAppObj.Instance;
    private IntNetCtrls _IC;
    private ReportRequester _rr;
    private bool _nettingOn;
    #endregion

    #region Constructor

    /// <summary>
    /// JurCD, RepNo and NettingOn are not set here. Set them before calling PrepartData, because
    /// the queries read them.
    /// </summary>
    public PrepSumRes(ReportRequester rr, IntNetCtrls IC)
    // Constructor
    {
      _IC = IC;
      _rr = rr;
    }

    #endregion

    #region dispose

    // Implement IDisposable.
    // Do not make this method virtual.
    // A derived class should not be able to override this method.
    public void Dispose()
    {
      Dispose(true);
      // Suppress finalization.
      GC.SuppressFinalize(this);
    }

    // Dispose(bool disposing) executes in two distinct scenarios.
    // If disposing equals true, the method has been called directly
    // or indirectly by a user's code. Managed and unmanaged resources
    // can be disposed.
    // If disposing equals false, the method has been called by the
    // runtime from inside the finalizer and you should not reference
    // other objects. Only unmanaged resources can be disposed.
    private void Dispose(bool disposing)
    {
      // Check to see if Dispose has already been called.
      if (!this.disposed)
      {
        // Note disposing has been done.
        disposed = true;
      }
    }

    // Use C# destructor syntax for finalization code.
    // This destructor will run only if the Dispose method
    // does not get called.
    // It gives your base class the opportunity to finalize.
    // Do not provide destructors in types derived from this class.
    ~PrepSumRes()
    {
      // Do not re-create Dispose clean-up code here.
      // Calling Dispose(false) is optimal in terms of
      // readability and maintainability.
      Dispose(false);
    }
    #endregion	// dispose

    #region public properties
    public int JurCD
    {
      get { return _jurCD; }
      set { _jurCD = value; }
    }
    public int RepNo
    {
      get { return _repNo; }
      set { _repNo = value; }
    }
    public bool NettingOn
    {
      get { return _nettingOn; }
      set { _nettingOn = value; }
    }
    public DataTable dtDet { get { return _rptDet; } }
    #endregion

    #region public functions
    /// <summary>
    /// The table is rebuilt on every call from the current JurCD, RepNo and NettingOn values.
    /// </summary>
    public bool PrepartData()
    {
      _rptDet = this.LoadReportTable();
      if (_rptDet == null)
      {
        return false;
      }
      else
        return true;
    }
    #endregion

    #region private functions
    private DataTable LoadReportTable()
    {
      DataTable dtd = new DataTable();
      int appVer = _ind.NVersion;

      // QuickCalc results come from QSum and all other requesters use TranSum, so every query
      // below reads one typed table.
      TypedDataSets.RunCompsOut.TranSumDataTable Tri = new TypedDataSets.RunCompsOut.TranSumDataTable();

      // Merge in tran_sum data
      if (_rr == ReportRequester.QuickCalc)
        Tri.Merge(_IC.RunCompsOut.QSum);
      else
        Tri.Merge(_IC.RunCompsOut.TranSum);

      // Report 101 returns null before the empty check, so no "No Data" message is shown and
      // PrepartData just returns false.
      if (_repNo == 101)//quarterly penalty and interest summary
      {
        return null;
      }
      else
      {
        // For EasyInterest, every row gets the same masked name from the report header, and the
        // description comes from the interest table rather than the tax type.
        if (_rr == ReportRequester.EasyInterest)
        {
          //prep query
          var q = 
            from srrow in Tri
            from mdrow in _IC.EasyInterestTrans.CalcModule
            where srrow.ModNo == mdrow.ModNo
            from itrow in _ind.JurInt.DecIntTbls
            where mdrow.IntNo == itrow.IntNo
            from msrow in _ind.StaticINData.ModStatus
            where mdrow.ModStatus == msrow.ModStat
            orderby mdrow.IDNo, itrow.sDesc, mdrow.TaxYear, mdrow.TaxMonth
              select new
              { 
                  // AmtOther is what remains of ResNet after the 901 and 902 nets, so the three
                  // amount columns always add up to ResNet. For example, ResNet 150, R901 100,
                  // T901 40 and R902 50, T902 20 give Amt901 60, Amt902 30 and AmtOther 60.
                  GroupNo = 1, mdrow.ModNo, IDNo = DataUtil.MaskTin(mdrow.IDNo), TPName = DataUtil.MaskTPName(_IC.EasyInterestModule.ReportHeader), TaxPeriod = mdrow.TaxYear.ToString() + "/" + mdrow.TaxMonth.ToString().PadLeft(2, '0'), Description = itrow.sDesc + (mdrow.ModDesc.Length > 0 ? " - " + mdrow.ModDesc : ""), Amt901 = (double)(srrow.R901 - srrow.T901), Amt902 = (double)(srrow.R902 - srrow.T902), AmtOther = (double)(srrow.ResNet - (srrow.R901 - srrow.T901) - (srrow.R902 - srrow.T902)), ResNet = (double)srrow.ResNet, RecType = 10, msrow.AbbrDesc, JurDesc = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).sDesc 
              };

          using (LinqHelper h = new LinqHelper())
          {
            // The query is deferred and runs here, so the masking and lookups happen during this
            // conversion.
            dtd = h.LINQToDataTable(q); // linq to data table columns mapping
          }
        }
        else if (_rr == ReportRequester.QuickCalc)
        {
          //prep query
          var q =
            from srrow in Tri
            from mdrow in _IC.QuickCalc.QCModule
            where srrow.ModNo == mdrow.ModNo
            from ttrow in _ind.StaticINData.TaxType
            where mdrow.TaxType == ttrow.TaxType
            from msrow in _ind.StaticINData.ModStatus
            where mdrow.ModStatus == msrow.ModStat
            orderby mdrow.IDNo, ttrow.sDesc, mdrow.TaxYear, mdrow.TaxMonth
            select new
            { 
              // The tax month is padded to two digits, so month 3 appears as "03". ModDesc is
              // appended after " - " only when it is non-empty.
              GroupNo = 1, mdrow.ModNo, IDNo = DataUtil.MaskTin(mdrow.IDNo), TPName = DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(mdrow.IDNo).TPName), TaxPeriod = mdrow.TaxYear.ToString() + "/" + mdrow.TaxMonth.ToString().PadLeft(2, '0'), Description = ttrow.sDesc + (mdrow.ModDesc.Length > 0 ? " - " + mdrow.ModDesc : ""), Amt901 = (double)(srrow.R901 - srrow.T901), Amt902 = (double)(srrow.R902 - srrow.T902), AmtOther = (double)(srrow.ResNet - (srrow.R901 - srrow.T901) - (srrow.R902 - srrow.T902)), ResNet = (double)srrow.ResNet, RecType = 10, msrow.AbbrDesc, JurDesc = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).sDesc 
            };

          using (LinqHelper h = new LinqHelper())
          {
            dtd = h.LINQToDataTable(q); // linq to data table columns mapping
          }
        }
        else // analyze reports
        {
          //prep query
          var q =
            from srrow in Tri
            from mdrow in _IC.DMIModule.Module
            where srrow.ModNo == mdrow.ModNo
            from ttrow in _ind.StaticINData.TaxType
            where mdrow.TaxType == ttrow.TaxType
            from msrow in _ind.StaticINData.ModStatus
            where mdrow.ModStatus == msrow.ModStat
            orderby mdrow.IDNo, ttrow.sDesc, mdrow.TaxYear, mdrow.TaxMonth
            select new
            { 
              GroupNo = 1, mdrow.ModNo, IDNo = DataUtil.MaskTin(mdrow.IDNo), TPName = DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(mdrow.IDNo).TPName), TaxPeriod = mdrow.TaxYear.ToString() + "/" + mdrow.TaxMonth.ToString().PadLeft(2, '0'), Description = ttrow.sDesc + (mdrow.ModDesc.Length > 0 ? " - " + mdrow.ModDesc : ""), Amt901 = (double)(srrow.R901 - srrow.T901), Amt902 = (double)(srrow.R902 - srrow.T902), AmtOther = (double)(srrow.ResNet - (srrow.R901 - srrow.T901) - (srrow.R902 - srrow.T902)), ResNet = (double)srrow.ResNet, RecType = 10, msrow.AbbrDesc, JurDesc = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).sDesc 
            };

          // Netting rows are added only for AnalyzeReports. Other requesters that reach this
          // branch ignore NettingOn.
          if (_rr == ReportRequester.AnalyzeReports && _nettingOn)
          {
            TypedDataSets.RunCompsOut.TranSum9DataTable tr9 = _IC.RunCompsOut.TranSum9;

            //prep query
            var q9 =
              from srrow in (IEnumerable<TypedDataSets.RunCompsOut.TranSum9Row>)tr9
              from mdrow in _IC.DMIModule.Module
              where srrow.ModNo == mdrow.ModNo
              from ttrow in _ind.StaticINData.TaxType
              where mdrow.TaxType == ttrow.TaxType
              from msrow in _ind.StaticINData.ModStatus
              where mdrow.ModStatus == msrow.ModStat
              orderby mdrow.IDNo, ttrow.sDesc, mdrow.TaxYear, mdrow.TaxMonth
                select new
                { 
                  GroupNo = 1, mdrow.ModNo, IDNo = DataUtil.MaskTin(mdrow.IDNo), TPName = DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(mdrow.IDNo).TPName), TaxPeriod = mdrow.TaxYear.ToString() + "/" + mdrow.TaxMonth.ToString().PadLeft(2, '0'), Description = ttrow.sDesc + (mdrow.ModDesc.Length > 0 ? " - " + mdrow.ModDesc : ""), Amt901 = (double)(srrow.R901 - srrow.T901), Amt902 = (double)(srrow.R902 - srrow.T902), AmtOther = (double)(srrow.ResNet - (srrow.R901 - srrow.T901) - (srrow.R902 - srrow.T902)), ResNet = (double)srrow.ResNet, RecType = 20, msrow.AbbrDesc, JurDesc = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).sDesc 
                };

            // Concat keeps each query's own ordering, so all netting rows (RecType 20) come after
            // all summary rows (RecType 10) instead of being mixed in by taxpayer. Concat only
            // compiles while both anonymous types have the same members in the same order with the
            // same types, so a column added to one select must be added to the other.
            var result = q.Concat(q9);
            using (LinqHelper h = new LinqHelper())
            {
              dtd = h.LINQToDataTable(result); // linq to data table columns mapping
            }
          }
          else
          {
            using (LinqHelper h = new LinqHelper())
            {
              dtd = h.LINQToDataTable(q); // linq to data table columns mapping
            }
          }
        }
      }

      // check for empty result
      if (dtd.Rows.Count == 0)
      {
        // An empty result shows the message and returns null, so dtDet is null whenever
        // PrepartData returns false. Callers must check the return value before reading dtDet.
        DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There is no data available for the selected report.", "No Data",
MessageBoxButtons.OK, MessageBoxIcon.Error);
        return null;
      }


      dtd.TableName = "1";

      return dtd;

    }
    #endregion
  }
}
