/*
 * Checks each transaction row in tbltrinfo against the TranCode database table and collects every
 * problem in crsSign. Error 20 means the code is not numeric, or does not match exactly one
 * TranCD. Error 10 means the amount's sign contradicts the code's DBCR value. Go strips commas
 * from amounts, runs the code check, and then runs the sign check, which also rewrites
 * trailing-sign amounts in place. A module missing from tbltemp1 makes Go return "Stop" at once;
 * otherwise collected rows are logged to FpS, shown as the rpt_01410 report, and the user chooses
 * whether to go on.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX {

  class cStep01410 {
    cConfiguration UC;
    Form1Main ParentForm;
    /// <summary>
    /// Set only when the user answers No at the final prompt; Go never clears it, so it stays set
    /// for the life of this instance.
    /// </summary>
    bool ErrorsDetected = false;
    int FileNumber = -1;
    /// <summary>
    /// Scratch values shared by Go's loops: they keep the previous row's values between iterations,
    /// so each branch assigns them before they are used.
    /// </summary>
    int lncode, lnrecmod, lnrectran, lnpageno, lnsign, lnperiod;
    double lnamount;
    string lcein = "", lctaxtype = "", lcamount = "", lccode = "";
    bool llerror = false;
    //--------------
    string lcpath = "", lcformname = "";

    public cStep01410(Form1Main parentform, cConfiguration uc) {
      UC = uc;
      ParentForm = parentform;
    }
    //--------------
    public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string lcid) {
      FileNumber = fileNumber;
      //Confirms that each tran code is valid and that amount signs are correct

      App.InitStep01410DataSet();

      DataTable CrsSign = App.Data.Step01410DataSet.Tables["crsSign"];
      DataTable trinfo = App.Data.LoadTblsDataSet.Tables["tbltrinfo"];
      DataTable temp1 = App.Data.LoadTblsDataSet.Tables["tbltemp1"];
      //--------------
      DataTable TblTranCode;
      string lcsqlstring = "";
      string lcconfiguration;
      try {
        lcconfiguration = UC.GetStaticInDataBaseConnString();
        dataAccess.pw = ParentForm.PW;
        // lcsqlstring is passed by ref so that, if the load fails, the SQL text can be put into
        // the exception message below.
        DataSet ds = dataAccess.getDataSet("SELECT * FROM TranCode", lcconfiguration, ref lcsqlstring);
        TblTranCode = ds.Tables[0];
        TblTranCode.TableName = "trancode";
      } catch (Exception e) {
        string lcerr = lcsqlstring + "\n" + e.Message + "\nProgram \"LoadTbls\" could not load trancode DataTable";
        // Any failure to load the table ends the step with this exception, because both later
        // checks depend on the trancode table.
        throw new SystemException(lcerr);
      }

      //remove commas from amounts
      foreach (DataRow rr in trinfo.Rows) {
        // Removing commas first lets the later numeric conversions read "1234.50" rather than
        // "1,234.50".
        rr["amount"] = rr["amount"].ToString().Replace(",", "");
      }


      foreach (DataRow rr in trinfo.Rows) {
        lccode = rr["ccode"].ToString().Trim();
        //correct the situation where there is an R at the end of a tran code, for example OR, remove the R and use the current reported tran code.
        lccode = (App.Right(lccode, 1) == "R") ? App.Left(lccode, lccode.Length - 1) : lccode;
        llerror = false;
        // Only the first non-numeric character adds an error-20 row and then breaks, so this check
        // adds at most one row per transaction.
        for (int i = 0; i < lccode.Length; i++)
          if (!App.IsNumeric(lccode[i].ToString())) { //QUAMERAErrorCode=20 transaction code should be numeric
            bool llfound = false;
            // Finds the first tbltemp1 row for this module to fill in EIN, tax type and period; if
            // none is found, those values are blanked so nothing carries over from an earlier row.
            foreach (DataRow rr2 in temp1.Rows) 
              if (App.VALInt(rr2["tempmod"]) == App.VALInt(rr["tempmod"])) {
                llfound = true;
                lctaxtype = rr2["modtype"].ToString();
                lnperiod = App.VALInt(rr2["modper"].ToString());
                lcein = rr2["id_no"].ToString();
                break;
              };
            if (!llfound) {
              lctaxtype = "";
              lnperiod = 0;
              lcein = "";
            }
            // The code goes to trancode as a number and to tranchar as read, as in the crsSign
            // column layout.
            CrsSign.Rows.Add(App.VALInt(rr["tempmod"]), App.VALInt(rr["temptran"]), App.VALDouble(rr["amount"]), App.VALInt(lccode), lccode, App.VALInt(rr["ipage"]), 20, lcein, lctaxtype, lnperiod, App.VALInt(rr["LineNumberPage"]));
            // Marks the code as already reported, so the table lookup below is skipped for a code
            // that contains letters.
            llerror = true;
            break; //This error can not be tested further correctly
          }
        if (!llerror) { //QUAMERAErrorCode=20 Tran Code should exist in Tran Code Table
          // Exactly one match is required: zero matches and duplicate TranCD rows both lead to
          // error 20.
          DataRow[] dr = TblTranCode.Select("TranCD=" + App.VALInt(lccode));
          if (dr.Length != 1) {
            // Unlike the first-match loop above, this lookup uses module details only when exactly
            // one tbltemp1 row matches.
            DataRow[] dr1 = temp1.Select("tempmod=" + App.VALInt(rr["tempmod"]));
            if (dr1.Length == 1) { //QUAMERAErrorCode=20
              lctaxtype = dr1[0]["modtype"].ToString();
              lnperiod = App.VALInt(dr1[0]["modper"]);
              lcein = dr1[0]["id_no"].ToString();
            } else {
              lctaxtype = "";
              lnperiod = 0;
              lcein = "";
            }
            CrsSign.Rows.Add(App.VALInt(rr["tempmod"]), App.VALInt(rr["temptran"]), App.VALDouble(rr["amount"]), App.VALInt(lccode), lccode, App.VALInt(rr["ipage"]), 20, lcein, lctaxtype, lnperiod, App.VALInt(rr["LineNumberPage"]));
          }
        }
      }

      //QUAMERAErrorCode=30 Confirm that the sign of the amount is correct
      foreach (DataRow rr in trinfo.Rows) {
        ParentForm.DoProgressBar2(trinfo.Rows.IndexOf(rr), trinfo.Rows.Count);
        // Zero amounts are skipped because they have no sign to check.
        if (App.VAL(rr["amount"].ToString()) != 0) {
          // Uses the raw ccode rather than the R-stripped lccode from the first loop.
          lncode = App.getNumericPortionLeft(rr["ccode"].ToString()); //numeric portion of Transaction Code (left part)
          lcamount = rr["amount"].ToString();
          // A trailing point is dropped and written back, so "150." becomes "150".
          if (App.Right(lcamount, 1) == ".") {
            lcamount = App.Left(lcamount, lcamount.Length - 1);
            rr["amount"] = lcamount;
          }
          // "150.-" becomes "150-", and the next step then moves that minus sign to the front.
          if (lcamount.Contains(".-")) lcamount = lcamount.Replace(".-", "-");
          //Reverse amount with negative sign at end
          if (App.Right(lcamount, 1) == "-") {
            // A trailing minus is moved to the front, so "150-" becomes "-150", and the row is
            // stored back as a number.
            lcamount = App.Right(lcamount, 1) + App.Left(lcamount, lcamount.Length - 1);
            rr["amount"] = App.VAL(lcamount);
          } else if (App.Right(lcamount, 2) == "-5") {
            lcamount = "-" + App.Left(lcamount, lcamount.Length - 2);
            rr["amount"] = lcamount;
          }
          lnamount = App.VAL(lcamount);

          lnrecmod = App.VALInt(rr["tempmod"]);
          lnrectran = App.VALInt(rr["temptran"]);
          lnpageno = App.VALInt(rr["ipage"]);
          //Find Module to determine idno or ein: If not found, then that is likely a Get FMS problem

          //------------------
          bool llfound = false;
          // llfound is reset on each pass and the loop breaks on a match, so after the loop it
          // only tells whether this module was found.
          foreach (DataRow rr2 in temp1.Rows) {
            llfound = false;
            if (App.VALInt(rr2["tempmod"]) == lnrecmod) {
              llfound = true;
              lctaxtype = rr2["modtype"].ToString();
              lnperiod = App.VALInt(rr2["modper"]);
              lcein = rr2["id_no"].ToString();
              break;
            }
          }
          if (!llfound) {
            // A missing module stops the whole step here, before the report and the prompt, so any
            // rows already in crsSign are not reported.
            MessageBox.Show(UC.ParentHandle, "Module number " + (lnrecmod).ToString() + " not found in tbltemp1. This is usually caused by a problem with the line that is supposed to contain FMS in the module header.  Processing may not continue until this is corrected.  Contact QUAMERA for assistance.", "DMITPC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            string lcerrstring = "Module number " + lnrecmod.ToString() + " not found in tbltemp1.";
            int line = App.GetLineOfPage(lnpageno, TextFile);
            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_ModNotFoundIntbltemp1, lcerrstring, line, 0, fileNumber + 1, (int)rr["ipage"]);
            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp16Step01410,
            App.Data.ErrorDataSet);
            return "Stop";
          }
          //-------------------

          DataRow[] dr = TblTranCode.Select("TranCD=" + App.VALInt(lncode));
          // Codes without exactly one match are skipped, since the first loop has already flagged
          // them as error 20.
          if (dr.Length == 1) {
            // Only DBCR 1 with a negative amount, or DBCR 2 with a positive amount, produces error
            // 10; any other DBCR value, including 3, is never flagged here.
            lnsign = App.VALInt(dr[0]["DBCR"]);
            //1=Debit, 2=Credit, 3=Small Credit
            //Get Transaction Code DBCR is compared with the Amount in the module to determine error code
            if (((lnsign == 1) && (lnamount < 0)) || ((lnsign == 2) && (lnamount > 0))) //QUAMERAErrorCode=10
              CrsSign.Rows.Add(lnrecmod, lnrectran, lnamount, lncode, "", lnpageno, 10, lcein, lctaxtype, lnperiod, App.VALInt(rr["LineNumberPage"]));
          }
        }
      }

      //Notify user of errors
      if (CrsSign.Rows.Count > 0) {
        // Clone copies only the schema, so each row is imported one by one in the loop.
        DataTable ErrorData = CrsSign.Clone();
        ErrorData.TableName = "crsError";
        foreach (DataRow dr in CrsSign.Rows) {
          ErrorData.ImportRow(dr);
          string lcerrtype = "Error Code:" + App.VALInt(dr["errcode"].ToString());
          // The amount is formatted without its minus sign, so -1234.5 becomes "1,234.50"; this
          // text and the tran code are used to find the matching line on the page.
          string lcamt = string.Format("{0:0,0.00}", dr["amount"]).Replace("-", "");
          string[] temparray = { lcamt, dr["trancode"].ToString() };
          int line = App.LineOfTextOnPage(App.VALInt(dr["pageno"]), TextFile, temparray);
          // Only error codes 10 and 20 are mapped to error tags, and these are the only codes this
          // method adds.
          if (App.VALInt(dr["errcode"]) == 10) {
            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_Error10SignError, lcerrtype, line, 0, fileNumber + 1, App.VALInt(dr["pageno"]));
          } else if (App.VALInt(dr["errcode"]) == 20) {
            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_Error20UnknownTransactionCode, lcerrtype, line, 0, fileNumber + 1, App.VALInt(dr["pageno"]));
          }
          // With fewer than 10 errors the status is refreshed after each row; otherwise it is
          // refreshed once after the loop.
          if (CrsSign.Rows.Count < 10) ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp16Step01410,
           App.Data.ErrorDataSet);
        }
        ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp16Step01410,
        App.Data.ErrorDataSet);
        DataSet ds = new DataSet("step01410");
        ds.Tables.Add(ErrorData);
        ShowStep1410ErrorReport(ds);
        DialogResult result;
        result = MessageBox.Show(UC.ParentHandle, "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?",
        MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        // Yes leaves ErrorsDetected unchanged, so Go returns "OK"; No makes it return "Stop".
        if (result == DialogResult.No) ErrorsDetected = true;
      }
      // The status is refreshed even when no errors were found.
      ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp16Step01410,
       App.Data.ErrorDataSet);

      if (ErrorsDetected) return "Stop";

      return "OK";
    }

    /// <summary>
    /// Adds a report over the error data set, using rpt_01410.rpt, to App.Reports.
    /// </summary>
    void ShowStep1410ErrorReport(DataSet ds) {
      //Show userr the error report
      App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_01410.rpt", "Error in Amount +/- Signs and/or Transaction Codes", UIErrSp.ErrGrp.Grp16Step01410));
    }
  }
}
