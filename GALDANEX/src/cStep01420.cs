/*
 * Checks that the header balance of each module in modata whose IdNo matches the given id equals
 * the sum of that module's transaction amounts in tbltrinfo. Mismatched modules go to crsmoderr,
 * and each of their transactions is copied, with a parsed date, into crsamount. From crsamount, Go
 * records one error per mismatched module and one per transaction whose printed amount does not
 * equal its numeric amount. It then shows the rpt_01420 report and asks the user whether to
 * continue; "No" makes Go return "Stop".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX {
  class cStep01420 {
    cConfiguration UC;
    Form1Main ParentForm;
    bool ErrorsDetected = false;
    int FileNumber = -1;
    int lnrecmod, lnpage, lnmodper, lnanswer;
    decimal lnamount, lntotal;
    string lcidno = "", lcmodtype = "";
    string lcdate = "";
    DateTime lddate = DateTime.MinValue;
    //--------------
    string lcpath = "", lcformname = "";

    public cStep01420(Form1Main parentform, cConfiguration uc) {
      UC = uc;
      ParentForm = parentform;
      // The data set is initialised once per instance, here in the constructor, whereas step 01410
      // initialises its data set inside Go.
      App.InitStep01420DataSet();
    }
    //--------------
    public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string lcid) {
      FileNumber = fileNumber;
      //Confirm Module Balance is correct
      DataTable CrsModErr = App.Data.Step01420DataSet.Tables["crsmoderr"];
      DataTable modata = App.Data.TPSDataSet.Tables["modata"];
      DataTable trinfo = App.Data.LoadTblsDataSet.Tables["tbltrinfo"];
      DataTable CrsAmount = App.Data.Step01420DataSet.Tables["crsamount"];

      foreach (DataRow rr in modata.Rows) {
        ParentForm.DoProgressBar2(modata.Rows.IndexOf(rr), modata.Rows.Count);
        // Only modules whose IdNo equals lcid are checked; all others are ignored.
        if (rr["IdNo"].ToString() == lcid) {
          lnrecmod = App.VALInt(rr["RecMod"]);
          lnamount = App.VALDecimal(rr["ModBal"]);
          lnpage = App.VALInt(rr["Page"]);
          lcidno = rr["IdNo"].ToString();
          lcmodtype = rr["ModType"].ToString();
          lnmodper = App.VALInt(rr["ModPer"]);
          // Amounts are summed as decimal, so a balance of 100.00 against transactions of 60.00
          // and 30.00 totals 90.00 and adds an error row. A module with no transactions totals 0.
          DataRow[] dr = trinfo.Select("tempmod=" + lnrecmod);
          lntotal = 0;
          foreach (DataRow rr2 in dr) {
            lntotal += App.VALDecimal(rr2["amount"]);
          }
          // Values are added in column order rec_mod, modbal, transum, page, idno, modtype,
          // modper, which the loop below reads back by name.
          if (lntotal != lnamount) CrsModErr.Rows.Add(lnrecmod, lnamount, lntotal, lnpage, lcidno, lcmodtype, lnmodper);
        }
      }


      foreach (DataRow rr in CrsModErr.Rows) {
        lnrecmod = App.VALInt(rr["rec_mod"]);
        foreach (DataRow rr2 in trinfo.Rows) {
          if (App.VALInt(rr2["tempmod"]) == lnrecmod) {
            lcdate = rr2["cdate"].ToString().Trim();
            try {
              // Characters 0-1, 2-3 and 4-7 of cdate are joined with slashes and parsed using the
              // current culture; any parse failure gives DateTime.MinValue.
              lddate = DateTime.Parse(App.TPSSubstring(lcdate, 0, 2) + '/' + App.TPSSubstring(lcdate, 2, 2) + '/' + App.TPSSubstring(lcdate, 4, 4));
            } catch {
              lddate = DateTime.MinValue;
            }
            // Adds one row per transaction of each mismatched module, holding the module header
            // values plus the transaction's amount as text (camount) and as a decimal (namt).
            CrsAmount.Rows.Add(App.VALInt(rr2["tempmod"]), App.VALDecimal(rr["modbal"]), App.VALDecimal(rr["transum"]), App.VALInt(rr["page"]), rr["idno"].ToString(), rr["modtype"].ToString(), App.VALInt(rr["modper"]), App.VALInt(rr2["temptran"]), rr2["ccode"].ToString(),Convert.ToDateTime(lddate), rr2["amount"].ToString(), App.VALDecimal(rr2["amount"]), rr2["ccycle"].ToString(), App.VALInt(rr2["ipage"]));
          }
        }
      }

      if (CrsAmount.Rows.Count > 0) {
        DataTable ErrorData = CrsAmount.Clone();
        ErrorData.TableName = "crsError";
        bool llerr = false;
        decimal lntot = 0;
        DataView View = CrsAmount.DefaultView;
        // Taking distinct rec_mod values means each module's balance error is recorded only once.
        DataTable distinctValues = View.ToTable(true, "rec_mod");
        //CrsAmount Table gets TblDetail transaction information which is used to confirm that the header balance agrees
        foreach (DataRow h in distinctValues.Rows) {
          DataRow[] dr = CrsAmount.Select("rec_mod=" + h["rec_mod"]);
          // All rows of a module carry the same modbal and transum, so the first row is enough to
          // compare them.
          if (Convert.ToDecimal(dr[0]["modbal"]) != Convert.ToDecimal(dr[0]["transum"])) {
            string lcidper = dr[0]["idno"].ToString() + ", " + dr[0]["modper"].ToString() + ", " + dr[0]["modtype"].ToString();
            string lcerrstring = "Module: " + lcidper + ": Module Balance=" + string.Format("{0:C}", dr[0]["modbal"]) + ", Transactiopn detail=" + string.Format("{0:C}", dr[0]["transum"]) + ". View reports to see transactions for this module.";
            int line = App.GetLineOfPage(App.VALInt(dr[0]["page"]), TextFile);
            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_ModBalanceTransactionConfict, lcerrstring, line, 0, fileNumber + 1, App.VALInt(dr[0]["page"]));
          }
        }

        foreach (DataRow rr in CrsAmount.Rows) {
          ErrorData.ImportRow(rr);
          llerr = false;
          try {
            // A conversion failure counts as a mismatch, just as camount text that differs from
            // namt does.
            decimal lnnamt = Convert.ToDecimal(rr["namt"]);
            lntot += lnnamt;
            if (Convert.ToDecimal(rr["camount"]) != lnnamt) llerr = true; //Tran line does not agree with printout
          } catch (Exception) {llerr = true;}
          if (llerr) {
            int lcpage = App.VALInt(rr["itxnpage"]);
            // The line is found by searching the transaction's page for the amount text and the
            // tran code.
            int line = App.SearchForTranOnPage(lcpage, TextFile, new string[] { rr["camount"].ToString() }, rr["ctrancode"].ToString());
            string lcerrstring = "pg. " + lcpage + ", " + "TranCode=" + rr["ctrancode"].ToString() + ", " + "Date=" + string.Format("{0:d}", Convert.ToDateTime(rr["ddate"])) + ", camount=" + rr["camount"].ToString() + ", namt=" + rr["namt"].ToString();
            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_ModBalanceTransactionConfict, lcerrstring, line, 0, fileNumber + 1, lcpage);

          }
          // With fewer than 10 rows the status is refreshed after each row; otherwise it is
          // refreshed once after the loop.
          if (CrsAmount.Rows.Count < 10) ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp17Step01420,
          App.Data.ErrorDataSet);
        }
        ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp17Step01420,
        App.Data.ErrorDataSet);
        DataSet ds = new DataSet("step01420");
        ds.Tables.Add(ErrorData);
        ShowStep1420ErrorReport(ds);
        DialogResult result;
        result = MessageBox.Show(UC.ParentHandle, "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?",
        MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        if (result == DialogResult.No) ErrorsDetected = true;
      }
      ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp17Step01420,
       App.Data.ErrorDataSet);

      if (ErrorsDetected) return "Stop";

      return "OK";
    }

    /// <summary>
    /// Adds a report over the error data set, using rpt_01420.rpt, to App.Reports.
    /// </summary>
    void ShowStep1420ErrorReport(DataSet ds) {
      //Show user the error report
      App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_01420.rpt", "Module Balance Does Not Agree with Transaction detail", UIErrSp.ErrGrp.Grp17Step01420));
    }
  }
}
