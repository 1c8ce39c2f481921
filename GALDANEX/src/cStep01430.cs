/*
 * Does two jobs. First, it makes sure each tbltrinfo transaction has a trdata row with trcode 4004
 * for its module and transaction, adding a zero-amount row when none exists. Second, it renumbers
 * pages so that each tax id's pages run 1, 2, 3 and so on: PageNoAccNo pages are sorted by taxid
 * and page, numbered per taxid, and the new numbers are written into tbltrinfo ipage and the
 * module table's ImageFlpg wherever the old page and id match. ErrorsDetected is never set in this
 * class, so Go returns "OK".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX {
  class cStep01430 {
    cConfiguration UC;
    Form1Main ParentForm;
    bool ErrorsDetected = false;
    int FileNumber = -1, lnrecmod, lnrectran, lnpageno, lnimagepg, i;
    string lcpageno = "", lcid = "", lclastid = "";

    public cStep01430(Form1Main parentform, cConfiguration uc) {
      UC = uc;
      ParentForm = parentform;
    }
    //--------------
    public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string lcid2) {
      FileNumber = fileNumber;

      //every header should have at least 1 trdata record with trcode = 4004
      //here we look to see which headers do not have a 4004 transaction and add one to trdata to properly account for that posting card header and set the amount to 0

      DataTable trinfo = App.Data.LoadTblsDataSet.Tables["tbltrinfo"];
      DataTable trdata = App.Data.TPSDataSet.Tables["trdata"];
      DataTable modata = App.Data.TPSDataSet.Tables["module"];

      foreach (DataRow rr in trinfo.Rows) {
        lnrecmod = App.VALInt(rr["tempmod"]);
        lnrectran = App.VALInt(rr["temptran"]);
        lcpageno = App.VALInt(rr["ipage"]).ToString();
        bool llfound = false;
        foreach (DataRow rr2 in trdata.Rows) {
          llfound = false;
          // This is a linear scan of trdata for every trinfo row; the break keeps llfound true
          // once a match is found.
          if (App.VALInt(rr2["trcode"]) == 4004 && App.VALInt(rr2["RecMod"]) == lnrecmod && App.VALInt(rr2["RecTran"]) == lnrectran) {
            llfound = true;
            break;
          }
        }
        // Values are positional: RecMod, RecTran, trcode 4004, the page as text, amount 0, and
        // date MinValue.
        if (!llfound) trdata.Rows.Add(lnrecmod, lnrectran, 4004, lcpageno.Trim(), 0d, DateTime.MinValue);
      }

      App.InitStep01430DataSet();

      DataTable crstmp = App.Data.Step01430DataSet.Tables["crstmp1"];
      DataTable tbltmp = App.Data.Program1DataSet.Tables["PageNoAccNo"];
      // Each row is added as ipage, inewpage 0, taxid.
      foreach (DataRow rr in tbltmp.Rows) crstmp.Rows.Add(App.VALInt(rr["PageNo"]), 0, rr["AccNo"]);
      DataView dv = crstmp.DefaultView;
      dv.Sort = "taxid ASC, ipage ASC";
      string[] distinctColumns = new string[crstmp.Columns.Count];
      for (int index = 0; index < distinctColumns.Length; index++) {
        distinctColumns[index] = crstmp.Columns[index].ColumnName;
      }

      // Passing false keeps duplicate rows, and the table is rebuilt in the view's sorted order,
      // which the numbering loop relies on.
      crstmp = dv.ToTable(false, distinctColumns);
      i = 0;

      foreach (DataRow rr in crstmp.Rows) {
        if (i == 0) lclastid = rr["taxid"].ToString();
        lcid = rr["taxid"].ToString();
        // Traced over taxids A, A, B: the first row sets lclastid to A and i goes from 0 to 1, the
        // second gives 2, and B restarts at 1.
        i = (lcid == lclastid) ? i += 1 : 1;
        rr["inewpage"] = i;
        lclastid = rr["taxid"].ToString();
      }
      foreach (DataRow rr in crstmp.Rows) {
        ParentForm.DoProgressBar2(crstmp.Rows.IndexOf(rr), crstmp.Rows.Count);
        // trinfo rows are matched on the old page and account number, then given the new per-taxid
        // page.
        foreach (DataRow rr2 in trinfo.Rows) {
          if (App.VALInt(rr2["ipage"]) == App.VALInt(rr["ipage"]) && rr2["accno"].ToString() == rr["taxid"].ToString()) {
            rr2["ipage"] = App.VALInt(rr["inewpage"]);
          }
        }
        foreach (DataRow rr3 in modata.Rows) {
          if (App.VALInt(rr3["ImageFlpg"]) == App.VALInt(rr["ipage"]) && rr3["IdNo"].ToString() == rr["taxid"].ToString()) {
            rr3["ImageFlpg"] = App.VALInt(rr["inewpage"]);
          }
        }
      }

      if (ErrorsDetected) return "Stop";

      return "OK";
    }
  }
}
