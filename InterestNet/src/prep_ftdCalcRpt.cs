using System;
using System.Data;
using System.Linq;
using InterestNetSingleton;
using TypedDataSets;

namespace InterestNet
{
  /// <summary>
  /// Builds the flat table behind the late deposit penalty report. The section column tells the
  /// report which part each row belongs to.
  /// </summary>
  class prep_ftdCalcRpt : IDisposable
  {
    private bool disposed = false;

    private DataTable _rptDet;
    private IntNetCtrls _IC;
    private IntNetAppObj _ind;
    private int _penNo;
    private AnalyzeReportsData.HdrRow _hdrInfo;
    private string _calcDesc;
    private PenaltyCompOut _dsPenCompOut;

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The class holds no unmanaged resources, so disposing only sets the flag.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        this.disposed = true;
      }
    }

    ~prep_ftdCalcRpt()
    {
      Dispose(false);
    }

    #region Properties

    public int PenNo
    {
      get { return _penNo; }
      set { _penNo = value; }
    }

    public AnalyzeReportsData.HdrRow HdrInfo
    {
      get { return _hdrInfo; }
      set { _hdrInfo = value; }
    }

    public string CalcDesc
    {
      get { return _calcDesc; }
      set { _calcDesc = value; }
    }

    public PenaltyCompOut dsPenCompOut
    {
      get { return _dsPenCompOut; }
      set { _dsPenCompOut = value; }
    }

    public DataTable dtDet
    {
      get { return _rptDet; }
    }

    #endregion

    public prep_ftdCalcRpt(IntNetCtrls IC)
    {
      _IC = IC;
      _ind = IntNetAppObj.Instance;
    }

    // summary of Main code: this is executed to load the full data table
    public bool PrepareData()
    {
      // Returns false only when the built table has no rows.
      _rptDet = LoadReportTable(); 
      if (_rptDet == null)
          return false;

      return true;
    }

    /// <summary>
    /// The sections are built in order 0 to 6, and the order matters. Section 3 reads the section 1
    /// and section 2 rows already in _rptDet, section 4 sums section 3, and section 5 uses the
    /// section 4 grand total.
    /// </summary>
    private DataTable LoadReportTable()
    {
      // main code  
      CreateRptTable();

      // The flag is 1 when either feature 102 or 104 is present. It is stored on every row and
      // gates the tolerance note in section 5.
      int irsUser = (_ind.Features.Contains(102) || _ind.Features.Contains(104)) ? 1 : 0;
      var timeStamp = System.DateTime.Now.ToString("g");

      DataRow newRow;

      // ----- SECTION 0 -----
      newRow = SetRowDefaults(timeStamp, irsUser);
      // The header row reuses the liability columns. dliabend holds the return due date and
      // dliabdue holds the run-to date.
      newRow["dliabend"] = DataUtil.IntDateToDateTime(_IC.FTDPenaltyGeneralCtrl.ReturnDueDate);
      newRow["dliabdue"] = Convert.ToDateTime(_hdrInfo["RunTo"]);
      // DepositorStatus 1 means semi-weekly; any other value prints as monthly.
      newRow["cliabtype"] = _IC.FTDPenaltyGeneralCtrl.DepositorStatus == 1 ? "Semi-Weekly" : "Monthly";
      // cravoid carries the electronic deposit checkbox state in the header row.
      newRow["cravoid"] = _IC.FTDPenaltyGeneralCtrl.chkElecDep.Checked ? 1 : 0;
      _rptDet.Rows.Add(newRow);

      // Generate a DataTable to create SF/MU Deposit Date Reference.
      DataTable sfmuRef = new DataTable();
      sfmuRef.Columns.Add("dperdue", Type.GetType("System.DateTime"));
      sfmuRef.Columns.Add("liabamt", Type.GetType("System.Double"));
      sfmuRef.Columns.Add("sfmuno", Type.GetType("System.Int32"));
      sfmuRef.AcceptChanges();

      // collect the shortfall/makeup rows ordered by their haven end date
      DataRow[] carry = _dsPenCompOut.ftdtst_mn.Select("haventype = 1 OR haventype = 2", "havenend", DataViewRowState.CurrentRows);
      // Shortfall/makeup rows are grouped by haven end date into sfmuRef, one row per distinct
      // date, numbered from 1 in date order. Equal dates must be adjacent, which the "havenend"
      // sort guarantees. For example, dates D1, D1, D2 with amounts 100, 50, 30 give (D1, 150, 1)
      // and (D2, 30, 2). With no haventype 1 or 2 rows, sfmuRef stays empty and no SF rows appear
      // in section 3.
      if (carry.Length > 0)
      {
        int sfmucounter = 0;
        DateTime runDate = DataUtil.IntDateToDateTime((int)carry[0]["havenend"]);
        double runTotal = (double)carry[0]["havenamt"];

        foreach (DataRow dataRow in carry)
        {
          // The first row already seeded runDate and runTotal, so processing it here would add its
          // amount twice.
          if (sfmucounter == 0)
          {
            sfmucounter = 1; // we have to skip the first row, it simplifies the logic below.
            continue;
          }
          DateTime rowDate = DataUtil.IntDateToDateTime((int)dataRow["havenend"]);
          if (rowDate != runDate)
          {
            DataRow drSFMU = sfmuRef.NewRow();
            drSFMU["dperdue"] = runDate;
            drSFMU["liabamt"] = runTotal;
            drSFMU["sfmuno"] = sfmucounter++;
            sfmuRef.Rows.Add(drSFMU);
            runDate = rowDate;
            runTotal = (double)dataRow["havenamt"];
          }
          else
          {
            runTotal += (double)dataRow["havenamt"];
          }
        }
        // Post the last recorded record.
        DataRow drLastSFMU = sfmuRef.NewRow();
        // A group is only written when the date changes, so the final group is still pending after
        // the loop and must be posted here.
        drLastSFMU["dperdue"] = runDate;
        drLastSFMU["liabamt"] = runTotal;
        drLastSFMU["sfmuno"] = sfmucounter;
        sfmuRef.Rows.Add(drLastSFMU);
      }

      // let's start walking the liabilities. This is in PenaltyCompOut.ftdtst_mn
      DataRow[] liabRows = _dsPenCompOut.ftdtst_mn.Select("", "rowno", DataViewRowState.CurrentRows);

      foreach (DataRow drLiab in liabRows)
      {
        // ----- SECTION 1 -----
        int shPossible;
        string shortStr;
        if ((int)drLiab["haventype"] == 1 || (int)drLiab["haventype"] == 2)
        {
          shPossible = 1;
          // using the returned row, use IntDateToDateTime
          DataRow[] findDate = sfmuRef.Select("dperdue = '" + DataUtil.IntDateToDateTime((int)drLiab["havenend"]) + "'", "", DataViewRowState.CurrentRows);
          // Every haventype 1 or 2 row has a matching sfmuRef date because sfmuRef was built from
          // the same rows, so findDate[0] is expected to exist.
          shortStr = findDate[0]["sfmuno"].ToString();
        }
        else
        {
          shPossible = 0;
          shortStr = "";
        }

        newRow = SetRowDefaults(timeStamp, irsUser);
        newRow["section"] = 1;
        newRow["cliabno"] = drLiab["rowno"].ToString();
        newRow["dliabend"] = DataUtil.IntDateToDateTime((int)drLiab["depperend"]);
        newRow["dliabdue"] = DataUtil.IntDateToDateTime((int)drLiab["depperdue"]);
        newRow["ntotliab"] = (double)drLiab["liabamt"];
        // liabtype 2 is daily and 3 is semi-weekly; any other value prints as monthly.
        newRow["cliabtype"] = (int)drLiab["liabtype"] == 2 ? "Daily" :
                              (int)drLiab["liabtype"] == 3 ? "Semi-Weekly" : "Monthly";
        newRow["credappl"] = (double)drLiab["applreg"];
        newRow["shpossible"] = shPossible;
        newRow["sfmuno"] = shortStr;
        newRow["nsfamt"] = (double)drLiab["havenamt"];
        newRow["shortfall"] = (double)drLiab["shortfall"]; 
        _rptDet.Rows.Add(newRow);
      }  // for each drLiab

      // ----- SECTION 2 -----
      int crCounter = 1;
      // PenaltyCompOut.ftdtst_cr contains this data, but in complete unordered set of rows.
      // we reference the dtCreditsGrid in the FTDCtrl to give us the proper ordering
      DataRow[] crdGrid = _IC.FTDPenaltyGeneralCtrl.dtCreditsGrid.Select("", "TxnDate", DataViewRowState.CurrentRows);
      // The transaction code description comes from the grid row and is shared by every credit
      // record of that transaction.
      foreach (DataRow drGrid in crdGrid)
      {
        // retrieve the tran code data.
        var tc = DataUtil.TranCodeFiter((int)drGrid["TranCode"]);
        // here just obtain the rows from credits data table 
        // since that data table will have avail/avoid info that the grid does not
        DataRow[] credRecords = _dsPenCompOut.ftdtst_cr.Select("rectran = " + drGrid["TxnNo"].ToString(), "", DataViewRowState.CurrentRows);

        // obtaining the description of the transaction code, and place it in the column 'crtcdesc'
        foreach (DataRow drCredit in credRecords)
        {

          newRow = SetRowDefaults(timeStamp, irsUser);
          newRow["section"] = 2;
          newRow["crrectran"] = (int)drCredit["rectran"];
          // crno runs across all credits, not per transaction, and section 3 shows it by matching
          // on crrectran.
          newRow["crno"] = crCounter++;
          newRow["crtc"] = (int)drCredit["tc"]; 
          newRow["crtcdesc"] = tc.sDesc;
          newRow["crdate"] = Convert.ToDateTime(drGrid["TxnDate"]);

          // Without an override date, croverdt keeps the DateTime.MinValue default.
          if (drGrid["OverrideDate"] != DBNull.Value)
            newRow["croverdt"] = Convert.ToDateTime(drGrid["OverrideDate"]); // the grid holds this nullable date

          newRow["cramt"] = (double)drCredit["credamt"];
          newRow["cramtrem"] = (double)drCredit["credavail"];
          newRow["cravoid"] = (int)drCredit["avoid"];
          _rptDet.Rows.Add(newRow);
        }// for each credit we have in this tranid.
      }  // for each tran in the credit grid

      // ----- SECTION 3 -----

      // The application data does not keep a reference back to the original liability,
      // so we need to create a new data table to properly organize the liabilities
      // and the SF/MU rows.

      // Create an artifical table
      var mini = new DataTable();
      mini.Columns.Add("liabno", Type.GetType("System.String"));
      mini.Columns.Add("sfmuno", Type.GetType("System.Int32"));
      mini.Columns.Add("ddue", Type.GetType("System.DateTime"));
      mini.Columns.Add("liabexpl", Type.GetType("System.Int32"));
      mini.Columns.Add("mainorder", Type.GetType("System.Int32"));

      // From the input data, create the connected liabilities
      foreach (PenaltyCompOut.ftdtst_mnRow mrows in _dsPenCompOut.ftdtst_mn.Rows)
      {
        var newRw = mini.NewRow();
        newRw["liabno"] = mrows.rowno.ToString();
        newRw["sfmuno"] = 0;
        newRw["ddue"] = DataUtil.IntDateToDateTime(mrows.depperdue);
        newRw["liabexpl"] = 0;
        // Liabilities are spaced ten apart so a SF/MU row can sit just before a liability at
        // mainorder - 1. For example, liability rowno 3 gets 30 and a SF row placed before it gets
        // 29.
        newRw["mainorder"] = mrows.rowno * 10;
        mini.Rows.Add(newRw);
      }

      // From the SFMU table create every SFMU row
      foreach (DataRow sfmu in sfmuRef.Rows)
      {
        var newRw = mini.NewRow();
        newRw["liabno"] = "SF" + sfmu["sfmuno"].ToString();
        newRw["sfmuno"] = (int)sfmu["sfmuno"];
        newRw["ddue"] = Convert.ToDateTime(sfmu["dperdue"]);
        newRw["liabexpl"] = 0;
        // Zero is only a placeholder; the placement loop below assigns the real position.
        newRw["mainorder"] = 0;
        mini.Rows.Add(newRw);
      }

      // We need a routine to 
      // 1) Make sure the rows due on a marked holiday get explanation code 9, and
      DataRow[] holdDate = _IC.FTDPenaltyGeneralCtrl.dtROFTGrid.Select("Holiday = 1", "", DataViewRowState.CurrentRows);
      // Holiday marks use different dates for the two stub kinds: liabilities (sfmuno 0) match the
      // grid due date, and SF/MU rows match the makeup date. Either match sets explanation code 9.
      foreach (DataRow drHD in holdDate)
      {
        foreach (DataRow stub in mini.Rows)
        {
          if (Convert.ToDateTime(stub["ddue"]) == Convert.ToDateTime(drHD["DueDate"]) && Convert.ToInt32(stub["sfmuno"]) == 0)
            stub["liabexpl"] = 9;
        }
      }

      DataRow[] holdMakeDate = _IC.FTDPenaltyGeneralCtrl.dtMakeupDates.Select("Holiday = 1", "", DataViewRowState.CurrentRows);
      foreach (DataRow drHD in holdMakeDate)
      {
        foreach (DataRow stub in mini.Rows)
        {
          if (Convert.ToDateTime(stub["ddue"]) == Convert.ToDateTime(drHD["MakeUpDate"]) && Convert.ToInt32(stub["sfmuno"]) != 0)
            stub["liabexpl"] = 9;
        }
      }

      // 2) Set the sort order of the SFMU rows
      foreach (DataRow drSfmuRef in sfmuRef.Rows)
      {
        // Both branches break, so each SF/MU row gets exactly one mainorder assignment. It goes
        // just before the first liability due on or after the SF/MU date; when the last stub is
        // reached without such a liability, it goes after the current maximum.
        foreach (DataRow lbStub in mini.Rows)
        {
          if (Convert.ToDateTime(lbStub["ddue"]) >= Convert.ToDateTime(drSfmuRef["dperdue"]) && Convert.ToInt32(lbStub["sfmuno"]) == 0)
          {
            var sfmuRows = mini.Select("sfmuno = " + drSfmuRef["sfmuno"].ToString(), "", DataViewRowState.CurrentRows);
            if (sfmuRows.Length > 0)
              sfmuRows[0]["mainorder"] = Convert.ToInt32(lbStub["mainorder"]) - 1;
            break;
          }
          else if (lbStub == mini.Rows[mini.Rows.Count - 1])
          {
            var max = mini.Compute("Max(mainorder)", "");
            // 99 is the fallback when Max finds no value; mini already holds rows at this point,
            // so Max normally returns a number.
            var mordcounter = 99;
            if (max != DBNull.Value)
              mordcounter = Convert.ToInt32(max) + 1;

            var sfmuRows = mini.Select("sfmuno = " + drSfmuRef["sfmuno"].ToString(), "", DataViewRowState.CurrentRows);
            if (sfmuRows.Length > 0)
              sfmuRows[0]["mainorder"] = mordcounter;
            break;
          }
        }
      }

      // The sorted copy fixes the walk order of section 3. The FIFO presentation depends on this
      // order rather than the posting order of the liabilities.
      DataTable dtLiabInfo = new DataView(mini, "", "mainorder", DataViewRowState.CurrentRows).ToTable();
      mini.Dispose();

      // main loop, the integrity of the FIFO process depends on the search order being by 
      // due date of the liability. However the liability posted may not always be in that order.

      foreach (DataRow drAO in dtLiabInfo.Rows)
      {
        int subSort1 = 0;
        Func<PenaltyCompOut.ftdtst_apRow, bool> err;

        // An sfmuno of 0 marks an ordinary liability; any other value is an SF/MU row built from
        // sfmuRef.
        if ((int)drAO["sfmuno"] == 0)
        {
          // retrieve original liability info
          var orgLib = _dsPenCompOut.ftdtst_mn.Select("rowno = " + drAO["liabno"].ToString(), "", DataViewRowState.CurrentRows);

          // search the application data for the liability row
          foreach (PenaltyCompOut.ftdtst_apRow appRec in _dsPenCompOut.ftdtst_ap)
          {

            // the shortfall/makeup rows (haventype 1 and 2) are handled below

            if (appRec.rowno == (int)orgLib[0]["rowno"] && (appRec.haventype != 1 && appRec.haventype != 2))
            {
              subSort1++;
              int bCount = 0;
              // crno is looked up from the section 2 rows, so section 2 must be filled before this
              // loop runs. A credit not listed there shows crno 0.
              DataRow[] bcredlookup = _rptDet.Select("crrectran = " + appRec.rectran, "", DataViewRowState.CurrentRows);
              if (bcredlookup.Length > 0)
                bCount = (int)bcredlookup[0]["crno"];


              // Only the first detail row of a liability carries the liability columns (number,
              // due date, amount, explanation). Later rows carry credit data only, so the
              // liability prints once.
              if (subSort1 == 1)
              {
                newRow = SetRowDefaults(timeStamp, irsUser);
                newRow["section"] = 3;
                newRow["cliabno"] = drAO["liabno"].ToString();
                newRow["dliabdue"] = DataUtil.IntDateToDateTime(appRec.depperdue);
                newRow["ntotliab"] = appRec.liabamt;
                newRow["credappl"] = appRec.applamt;
                newRow["crno"] = bCount;
                newRow["crrectran"] = appRec.rectran;
                newRow["cravoid"] = appRec.avoid;
                newRow["lbexpl"] = (int)drAO["liabexpl"];
                newRow["crexpl"] = appRec.explcode;
                newRow["crusedt"] = DataUtil.IntDateToDateTime(appRec.appldate);
                newRow["dayslate"] = appRec.dayslate;
                // penperc is held as a fraction and the report shows a percent, so 0.05 becomes 5.
                // The section 4 tier bands compare against this percent value.
                newRow["ppercent"] = appRec.penperc * 100.00;
                newRow["penamt"] = appRec.penamt;
                // A dayslate value of 999 marks an application that was never applied.
                newRow["crdesc2"] = appRec.dayslate == 999 ? "Unapplied" : "";
                
                // Sorting Defaults
                newRow["subsort1"] = (int)drAO["mainorder"];
                newRow["subsort2"] = 1;

                _rptDet.Rows.Add(newRow); // liab info & n-imp info
              }
              else
              {
                newRow = SetRowDefaults(timeStamp, irsUser);
                newRow["section"] = 3;
                newRow["credappl"] = appRec.applamt;
                newRow["crno"] = bCount;
                newRow["crrectran"] = appRec.rectran;
                newRow["cravoid"] = appRec.avoid;
                newRow["crexpl"] = appRec.explcode;
                newRow["crusedt"] = DataUtil.IntDateToDateTime(appRec.appldate);
                newRow["dayslate"] = appRec.dayslate;
                newRow["ppercent"] = appRec.penperc * 100.00;
                newRow["penamt"] = appRec.penamt;
                newRow["crdesc2"] = appRec.dayslate == 999 ? "Unapplied" : "";

                // Sorting Defaults (grouping them by the sorts by rowno)
                newRow["subsort1"] = (int)drAO["mainorder"];
                newRow["subsort2"] = 1;


                _rptDet.Rows.Add(newRow); // credit detail rows
              }
            }

          }

          // we need to slip in the Shortfall/Makeup markers in their sorted position if it applies.
          if ((int)orgLib[0]["haventype"] == 1 || (int)orgLib[0]["haventype"] == 2)
          {
            // retrieve the section 1 row of this liability
            DataRow[] soMu = _rptDet.Select("cliabno = '" + orgLib[0]["rowno"].ToString() + "'", "", DataViewRowState.CurrentRows);
            // This relies on the section 1 row for this liability carrying the SF/MU label
            // assigned from sfmuRef.
            string soMuNo = soMu[0]["sfmuno"].ToString();

            // add shortfall detail
            subSort1++;
            if (subSort1 == 1)
            {
              newRow = SetRowDefaults(timeStamp, irsUser);
              newRow["section"] = 3;
              newRow["cliabno"] = drAO["liabno"].ToString();
              newRow["dliabdue"] = DataUtil.IntDateToDateTime((int)orgLib[0]["depperdue"]);
              newRow["ntotliab"] = Convert.ToDouble(orgLib[0]["havenamt"]);
              // The marker shows the haven amount as a negative application, so the subtotal nets
              // it against the credits applied.
              newRow["credappl"] = -Convert.ToDouble(orgLib[0]["havenamt"]);
              newRow["lbexpl"] = (int)drAO["liabexpl"];
              // Explanation 7 is used when liabtype is 4, and 8 otherwise.
              newRow["crexpl"] = ((int)orgLib[0]["liabtype"] == 4) ? 7 : 8;
              newRow["crdesc2"] = "Shortfall Makeup " + soMuNo;

              // Sorting Defaults (put it in same back place)
              newRow["subsort1"] = (int)drAO["mainorder"];
              newRow["subsort2"] = 1;

              _rptDet.Rows.Add(newRow); // shortfall / daily makeup detail
            }
            else
            {
              newRow = SetRowDefaults(timeStamp, irsUser);
              newRow["section"] = 3;
              newRow["credappl"] = -Convert.ToDouble(orgLib[0]["havenamt"]);
              newRow["crexpl"] = ((int)orgLib[0]["liabtype"] == 4) ? 7 : 8;
              newRow["crdesc2"] = "Shortfall Makeup " + soMuNo;

              // Sorting Defaults (put it in same back place)
              newRow["subsort1"] = (int)drAO["mainorder"];
              newRow["subsort2"] = 1;

              _rptDet.Rows.Add(newRow); // shortfall / daily makeup detail
            }
          }

          // A subtotal is written only when the liability has more than one detail row. It sums
          // just the subsort2 = 1 rows of this mainorder. It is tagged subsort2 = 2 so the section
          // 4 totals never count it twice.
          if (subSort1 > 1)
          {
            // add subtotal rows
            object ctot = _rptDet.Compute("Sum(credappl)", "section = 3 AND subsort1 = " + drAO["mainorder"].ToString() + " AND subsort2 = 1");
            if (ctot != DBNull.Value)
            {
              newRow = SetRowDefaults(timeStamp, irsUser);
              newRow["section"] = 3;
              newRow["credappl"] = Convert.ToDouble(ctot);
              // Sorting
              newRow["subsort1"] = (int)drAO["mainorder"];
              newRow["subsort2"] = 2;
              _rptDet.Rows.Add(newRow);
            } // if ctot 
          } // if subsort > 1
        } 
        else
        { 
          // SFMU -- retrieve every row out of ftdtst_ap where depperdue == drAO["ddue"]
          var sfmuDetails = new DataTable();
          err = appRecs => appRecs.depperdue == DataUtil.DateTimeToIntDate(Convert.ToDateTime(drAO["ddue"])) 
                    && (appRecs.haventype == 1 || appRecs.haventype == 2);

          // This uses all haventype 1 or 2 application rows due on this SF/MU row's date.
          var query = _dsPenCompOut.ftdtst_ap.Where(err).
                      Select(appRecs => new { appRecs.depperdue, appRecs.rectran, appRecs.appldate,
                        appRecs.avoid, appRecs.dayslate, appRecs.penperc, appRecs.explcode });
          if (query.Count() > 0)
          {
            // The input is already limited to one depperdue, so grouping yields at most one row.
            // It holds the maximum of each field; for example, rectrans 12 and 15 give 15. The
            // loop below therefore runs at most once per SF/MU row.
            var grouping = query.GroupBy(appRow => new { appRow.depperdue }).
              Select(grp => new { grp, rectran = grp.Max(grow => grow.rectran) }).
              Select(a => new { a, appldate = a.grp.Max(grow => grow.appldate) }).
              Select(a => new { a, avoid = a.a.grp.Max(grow => grow.avoid) }).
              Select(a => new { a, dayslate = a.a.a.grp.Max(grow => grow.dayslate) }).
              Select(a => new { a, penperc = a.a.a.a.grp.Max(grow => grow.penperc) }).
              Select(a => new { a, explcode = a.a.a.a.a.grp.Max(grow => grow.explcode) }).
              Select(a => new {
                depperdue = a.a.a.a.a.a.grp.Key.depperdue,
                rectran = a.a.a.a.a.a.rectran,
                appldate = a.a.a.a.a.appldate,
                avoid = a.a.a.a.avoid,
                dayslate = a.a.a.dayslate,
                penperc = a.a.penperc,
                explcode = a.explcode
               });

            if (grouping.Count() > 0)
            {
              using (var converter = new LinqHelper())
              {
                sfmuDetails.Merge(converter.LINQToDataTable(grouping));
              }
            }
          }

          foreach (DataRow details in sfmuDetails.Rows)
          {
            // sum the data but into a DataRow
            var amt = _dsPenCompOut.ftdtst_ap.Compute("Sum(applamt)", "depperdue = " + DataUtil.DateTimeToIntDate(Convert.ToDateTime(drAO["ddue"])) + " AND (haventype = 1 OR haventype = 2)");
            // The amounts shown are sums over all matching rows, not the grouped maxima. For
            // example, applamt 100 and 50 give credappl 150.
            var cnt = _dsPenCompOut.ftdtst_ap.Compute("Sum(penamt)", "depperdue = " + DataUtil.DateTimeToIntDate(Convert.ToDateTime(drAO["ddue"])) + " AND (haventype = 1 OR haventype = 2)");
            // Compute returns DBNull when no row matches, which maps to 0.
            double appldamt = amt != DBNull.Value ? (double)amt : 0;
            double compenamt = cnt != DBNull.Value ? (double)cnt : 0;

            subSort1++;
            int bCount = 0;
            DataRow[] bcredlookup = _rptDet.Select("crrectran = " + details["rectran"].ToString(), "", DataViewRowState.CurrentRows);
            if (bcredlookup.Length > 0)
              bCount = (int)bcredlookup[0]["crno"];

            if (subSort1 == 1)
            {
              DataRow[] sfmuRow = sfmuRef.Select("sfmuno = " + drAO["sfmuno"].ToString(), "", DataViewRowState.CurrentRows);

              newRow = SetRowDefaults(timeStamp, irsUser);
              newRow["section"] = 3;
              newRow["cliabno"] = drAO["liabno"].ToString();
              newRow["dliabdue"] = DataUtil.IntDateToDateTime((int)details["depperdue"]);
              // ntotliab comes from the summed haven amount in sfmuRef, not from a single
              // application row.
              newRow["ntotliab"] = (double)sfmuRow[0]["liabamt"];
              newRow["credappl"] = appldamt;
              newRow["crno"] = bCount;
              newRow["crrectran"] = (int)details["rectran"];
              newRow["cravoid"] = (int)details["avoid"];
              newRow["lbexpl"] = (int)drAO["liabexpl"];
              newRow["crexpl"] = (int)details["explcode"];
              newRow["crusedt"] = DataUtil.IntDateToDateTime((int)details["appldate"]);
              newRow["dayslate"] = (int)details["dayslate"];
              newRow["ppercent"] = (double)details["penperc"] * 100.00;
              newRow["penamt"] = compenamt;
              newRow["crdesc2"] = (int)details["dayslate"] == 999 ? "Unapplied" : "";
              newRow["suspdt"] = DateTime.MinValue;
              newRow["adjdate"] = DateTime.MinValue;

              // Sorting Defaults
              newRow["subsort1"] = (int)drAO["mainorder"];
              newRow["subsort2"] = 1;

              _rptDet.Rows.Add(newRow); // liab info (only first row) & n-imp info
            }
            else
            {
              newRow = SetRowDefaults(timeStamp, irsUser);
              newRow["section"] = 3;
              newRow["credappl"] = appldamt;
              newRow["crno"] = bCount;
              newRow["crrectran"] = (int)details["rectran"];
              newRow["cravoid"] = (int)details["avoid"];
              newRow["crexpl"] = (int)details["explcode"];
              newRow["crusedt"] = DataUtil.IntDateToDateTime((int)details["appldate"]);
              newRow["dayslate"] = (int)details["dayslate"];
              newRow["ppercent"] = (double)details["penperc"] * 100.00;
              newRow["penamt"] = compenamt;
              newRow["crdesc2"] = (int)details["dayslate"] == 999 ? "Unapplied" : "";

              // Sorting for sum max (just the 1 subsort - we need the sum at the end of whole thing.)
              newRow["subsort1"] = (int)drAO["mainorder"];
              newRow["subsort2"] = 1;

              _rptDet.Rows.Add(newRow);  // credit detail rows
            }
          }

          // subtotal rows
          if (subSort1 > 1)
          {
            object ctot = _rptDet.Compute("Sum(credappl)", "section = 3 AND subsort1 = " + drAO["mainorder"].ToString() + " AND subsort2 = 1");
            if (ctot != DBNull.Value)
            {
              newRow = SetRowDefaults(timeStamp, irsUser);
              newRow["section"] = 3;
              newRow["credappl"] = Convert.ToDouble(ctot);
              // Sorting
              newRow["subsort1"] = (int)drAO["mainorder"];
              newRow["subsort2"] = 2;
              _rptDet.Rows.Add(newRow);
            }
          }
        }  // else SFMU

      }  // section 3

      dtLiabInfo.Dispose();  // Be done with it.
      sfmuRef.Dispose();

      // ----- END SECTION 3 -----

      // ----- SECTION 4 -----
      double tAmt = 0;
      double ztot = 0;
      double tTierPenTot = 0;
      double fTierPenTot = 0;
      double tTierAppliedTot = 0;
      double fTierAppliedTot = 0;
      double ffTierPenTot = 0;
      double ffTierAppliedTot = 0;
      double hTierPenTot = 0;
      double hTierAppliedTot = 0;

      object rw;

      // 2% tier
      rw = _rptDet.Compute("Sum(credappl)", "section = 3 AND subsort2 = 1 AND penamt > .009 AND ppercent > 1.99 AND ppercent < 2.09");
      // Each tier takes the section 3 detail rows (subsort2 = 1) whose percent lies in a narrow
      // band around the nominal rate, which allows for floating point drift. Rows with a penalty
      // of a cent or less are left out. Missing sums stay 0.
      if (rw != DBNull.Value)
        hTierAppliedTot = (double)rw;

      rw = _rptDet.Compute("Sum(penamt)", "section = 3 AND subsort2 = 1 AND penamt > .009 AND ppercent > 1.99 AND ppercent < 2.09");
      if (rw != DBNull.Value)
        hTierPenTot = (double)rw;

      // ..now have values for a 2% tier - write them to this data table
      InsertSection4Record(hTierAppliedTot, hTierPenTot, 2.0, 1, timeStamp, irsUser);

      // 5% tier
      rw = _rptDet.Compute("Sum(credappl)", "section = 3 AND subsort2 = 1 AND penamt > .009 AND ppercent > 4.99 AND ppercent < 5.09");
      if (rw != DBNull.Value)
        ffTierAppliedTot = (double)rw;

      rw = _rptDet.Compute("Sum(penamt)", "section = 3 AND subsort2 = 1 AND penamt > .009 AND ppercent > 4.99 AND ppercent < 5.09");
      if (rw != DBNull.Value)
        ffTierPenTot = (double)rw;

      // ..now have values for a 5% tier - write them to this data table
      InsertSection4Record(ffTierAppliedTot, ffTierPenTot, 5.0, 2, timeStamp, irsUser);

      // 10% tier
      rw = _rptDet.Compute("Sum(credappl)", "section = 3 AND subsort2 = 1 AND penamt > .009 AND ppercent > 9.99 AND ppercent < 10.09");
      if (rw != DBNull.Value)
        tTierAppliedTot = (double)rw;

      rw = _rptDet.Compute("Sum(penamt)", "section = 3 AND subsort2 = 1 AND penamt > .009 AND ppercent > 9.99 AND ppercent < 10.09");
      if (rw != DBNull.Value)
        tTierPenTot = (double)rw;

      // ..now have values for a 10% tier - write them to this data table
      InsertSection4Record(tTierAppliedTot, tTierPenTot, 10.0, 3, timeStamp, irsUser);

      // 15% tier
      rw = _rptDet.Compute("Sum(credappl)", "section = 3 AND subsort2 = 1 AND penamt > .009 AND ppercent > 14.99 AND ppercent < 15.09");
      if (rw != DBNull.Value)
        fTierAppliedTot = (double)rw;

      rw = _rptDet.Compute("Sum(penamt)", "section = 3 AND subsort2 = 1 AND penamt > .009 AND ppercent > 14.99 AND ppercent < 15.09");
      if (rw != DBNull.Value)
        fTierPenTot = (double)rw;

      // ..now have values for a 15% tier - write them to this data table
      InsertSection4Record(fTierAppliedTot, fTierPenTot, 15.0, 4, timeStamp, irsUser);

      // 0 grand total
      rw = _rptDet.Compute("Sum(credappl)", "section = 3 AND subsort2 = 1 and penamt > .009");
      // The grand total uses no rate band, so it also counts rows whose rate falls outside the
      // four tiers.
      if (rw != DBNull.Value)
        ztot = (double)rw;

      rw = _rptDet.Compute("Sum(penamt)", "section = 3 AND subsort2 = 1 and penamt > .009");
      if (rw != DBNull.Value)
        tAmt = (double)rw;

      InsertSection4Record(ztot, tAmt, 0.0, 5, timeStamp, irsUser);
      // ----- END SECTION 4 -----

      // ----- SECTION 5 -----
      bool tolSection = false; // paramater controller for the following IF logic. 
      // The tolerance check applies only when irsUser is 1. ReturnDueDate is an integer yyyymmdd
      // value, compared directly. The .001 margin lets a total that equals the limit after
      // floating point summing still qualify.
      if (irsUser == 1) // tolerance is $250 for returns due on or after 04/30/2001, $100 before
      {
        if ((_IC.FTDPenaltyGeneralCtrl.ReturnDueDate >= 20010430 && tAmt <= 250.001) ||
            (_IC.FTDPenaltyGeneralCtrl.ReturnDueDate < 20010430 && tAmt <= 100.001))
        {
          tolSection = true;
          newRow = SetRowDefaults(timeStamp, irsUser);

          newRow["section"] = 5;
          newRow["crtcdesc"] = "No penalty should be assessed since the calculated amount is less than " + (_IC.FTDPenaltyGeneralCtrl.ReturnDueDate >= 20010430 ? "or equal to " : "") + "the allowed tolerance of $" + (_IC.FTDPenaltyGeneralCtrl.ReturnDueDate >= 20010430 ? "250" : "100") + ".";
          newRow["subsort1"] = 1;
          _rptDet.Rows.Add(newRow);
        }
      }
      
      // FIFO Banner -- only for returns due on or after 04/30/2002
      if (_IC.FTDPenaltyGeneralCtrl.ReturnDueDate >= 20020430 && (int)_dsPenCompOut.ftdtst_ap.Rows[0]["fifoused"] == 1)
      {
        // This reads fifoused from the first application row, so ftdtst_ap must hold at least one
        // row whenever ReturnDueDate is on or after 20020430.
        newRow = SetRowDefaults(timeStamp, irsUser);

        newRow["section"] = 5;
        newRow["crtcdesc"] = "The FIFO credit application method was used instead of the Most Recent Payment Allocation method."; 
        // The banner follows the tolerance message when that message exists, and otherwise comes
        // first.
        newRow["subsort1"] = tolSection ? 2 : 1;
        _rptDet.Rows.Add(newRow);
      }

      // the system generated messages are only listed when no tolerance message was added
      if (!tolSection)  
      {

        // Message Section.
        // insert system generated messages
        foreach (PenaltyCompOut.pen_resRow penrow in _dsPenCompOut.pen_res)
        {
          // because of how things are modeled we need to cross reference
          // each response row with the the transcode table
          string tDesc = "Error Finding Transcript Code";
          // A transaction code missing from the static table keeps the fallback text instead of
          // failing.
          StaticINData.TranCodeRow tdata = _ind.StaticINData.TranCode.FindByTranCD(penrow.icode);
          if (tdata != null)
            tDesc = tdata.sDesc;

          // creation of our new row
          newRow = SetRowDefaults(timeStamp, irsUser);
          // System messages use section 6, which separates them from the section 5 notes.
          newRow["section"] = 6;
          newRow["crtc"] = penrow.icode;
          newRow["crtcdesc"] = tDesc;
          newRow["crdate"] = DataUtil.IntDateToDateTime(penrow.pen_date);
          newRow["penamt"] = penrow.pen_amt;
          newRow["suspdt"] = DataUtil.IntDateToDateTime(penrow.susp_date);
          newRow["adjdate"] = DataUtil.IntDateToDateTime(penrow.adj_date);
          _rptDet.Rows.Add(newRow);

        }
      }

      // An empty table yields null, which PrepareData turns into false.
      if (_rptDet.Rows.Count == 0) // General safety net.
        return null;

      _rptDet.TableName = "1"; 

      return _rptDet;
    }

    private void InsertSection4Record(double applAmt, double penAmt, 
        double rateTier, int subSort1, string timeStamp, int irsUser)
    {
      DataRow newRow = SetRowDefaults(timeStamp, irsUser);
      
      newRow["section"] = 4;
      // Applied amounts are stored negated in the tier rows, the opposite sign from the section 3
      // detail rows.
      newRow["credappl"] = -applAmt;
      newRow["ppercent"] = rateTier;
      newRow["penamt"] = penAmt;

      // Default Sorting (created in order of tier order)
      newRow["subsort1"] = subSort1;
      _rptDet.Rows.Add(newRow);
    }

    /// <summary>
    /// Every column gets a value here, so the report never sees DBNull. Callers overwrite only the
    /// columns their section uses.
    /// </summary>
    private DataRow SetRowDefaults(string timeStamp, int irsUser)
    {
      DataRow newRow = _rptDet.NewRow();

      // let's setup our default values here
      newRow["pencode"] = _penNo;          // PenNo value
      newRow["section"] = 0;               // 0=header 1=liabilities 2=crdt avail 3=detail 4=rate tiers 5=messages 6=system messages
      newRow["ctitle1"] = _hdrInfo["Hdr1"].ToString();
      newRow["ctitle2"] = _hdrInfo["Hdr2"].ToString();
      newRow["calcdesc"] = _calcDesc;
      newRow["cliabno"] = "";
      newRow["dliabend"] = DateTime.MinValue;
      newRow["dliabdue"] = DateTime.MinValue;
      newRow["ntotliab"] = 0;
      newRow["cliabtype"] = 0;
      newRow["credappl"] = 0;
      newRow["shpossible"] = 0;            // 1 -- YES, SF or MU are possible, otherwise ZERO
      newRow["sfmuno"] = "";
      newRow["nsfamt"] = 0;
      newRow["shortfall"] = 0;

      // section 2
      newRow["crno"] = 0;
      newRow["crrectran"] = 0;
      newRow["crtc"] = 0;
      newRow["crtcdesc"] = "";
      newRow["crdate"] = DateTime.MinValue;
      newRow["croverdt"] = DateTime.MinValue;
      newRow["cramt"] = 0;
      newRow["cramtrem"] = 0;
      newRow["cravoid"] = 0;

      // Section 3
      newRow["lbexpl"] = 0;
      newRow["crexpl"] = 0;
      newRow["crusedt"] = DateTime.MinValue;
      newRow["dayslate"] = 0;
      newRow["ppercent"] = 0;
      newRow["penamt"] = 0;
      newRow["crdesc2"] = "";

      // Sorting Defaults
      newRow["subsort1"] = 0;
      newRow["subsort2"] = 0;

      // Section 6
      newRow["suspdt"] = DateTime.MinValue; // susp date
      newRow["adjdate"] = DateTime.MinValue;// adj date

      newRow["timestamp"] = timeStamp;
      newRow["nirsuser"] = irsUser;
      newRow["crelease"] = _hdrInfo["ProdVer"].ToString();
      newRow["copyrightfooter"] = _hdrInfo["Foot3"].ToString();          

      return newRow;
    }

    private void CreateRptTable()
    {
      _rptDet = new DataTable();
      _rptDet.Columns.Add("pencode", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("section", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("ctitle1", Type.GetType("System.String"));
      _rptDet.Columns.Add("ctitle2", Type.GetType("System.String"));
      _rptDet.Columns.Add("calcdesc", Type.GetType("System.String"));
      _rptDet.Columns.Add("cliabno", Type.GetType("System.String"));
      _rptDet.Columns.Add("dliabend", Type.GetType("System.DateTime"));
      _rptDet.Columns.Add("dliabdue", Type.GetType("System.DateTime"));
      _rptDet.Columns.Add("ntotliab", Type.GetType("System.Double"));
      _rptDet.Columns.Add("cliabtype", Type.GetType("System.String"));
      _rptDet.Columns.Add("credappl", Type.GetType("System.Double"));
      _rptDet.Columns.Add("shpossible", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("sfmuno", Type.GetType("System.String"));
      _rptDet.Columns.Add("nsfamt", Type.GetType("System.Double"));
      _rptDet.Columns.Add("shortfall", Type.GetType("System.Double"));
      _rptDet.Columns.Add("crno", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("crrectran", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("crtc", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("crtcdesc", Type.GetType("System.String"));
      _rptDet.Columns.Add("crdate", Type.GetType("System.DateTime"));
      _rptDet.Columns.Add("croverdt", Type.GetType("System.DateTime"));
      _rptDet.Columns.Add("cramt", Type.GetType("System.Double"));
      _rptDet.Columns.Add("cramtrem", Type.GetType("System.Double"));
      _rptDet.Columns.Add("cravoid", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("lbexpl", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("crexpl", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("crusedt", Type.GetType("System.DateTime"));
      _rptDet.Columns.Add("dayslate", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("ppercent", Type.GetType("System.Double"));
      _rptDet.Columns.Add("penamt", Type.GetType("System.Double"));
      _rptDet.Columns.Add("crdesc2", Type.GetType("System.String"));
      _rptDet.Columns.Add("suspdt", Type.GetType("System.DateTime"));
      _rptDet.Columns.Add("adjdate", Type.GetType("System.DateTime"));
      _rptDet.Columns.Add("subsort1", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("subsort2", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("timestamp", Type.GetType("System.String"));
      _rptDet.Columns.Add("nirsuser", Type.GetType("System.Int32"));
      _rptDet.Columns.Add("crelease", Type.GetType("System.String"));
      _rptDet.Columns.Add("copyrightfooter", Type.GetType("System.String"));
      _rptDet.AcceptChanges();
    }

  }
  
}
