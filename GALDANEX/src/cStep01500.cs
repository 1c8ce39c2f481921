/*
 * Copies each tbltrinfo transaction into tr000000 as one new row, converting fields along the way.
 * The cdate becomes a date, the leading numeric part of ccode becomes the code, the amount becomes
 * a decimal, temptran times ten becomes the id number, and the page becomes the image page. Most
 * other columns get fixed defaults. ErrorsDetected is never set in this class, so Go returns "OK".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX {
  class cStep01500 {
    cConfiguration UC;
    Form1Main ParentForm;
    bool ErrorsDetected = false;
    int FileNumber = -1;
    string  xr_taxid = "";
    string statover = "", statunder = "";
    int rec_tran, rec_mod, code, id_num, xr_year, xr_mo, xr_typeno, imageflpg, datasrce;
    bool rec_source, use_incl;
    DateTime date = DateTime.MinValue;
    decimal amount;

    public cStep01500(Form1Main parentform, cConfiguration uc) {
      UC = uc;
      ParentForm = parentform;
    }
    //--------------
    public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string lcid) {
      FileNumber = fileNumber;
      DataTable trinfo = App.Data.LoadTblsDataSet.Tables["tbltrinfo"];
      DataTable tr0 = App.Data.TPSDataSet.Tables["tr000000"];
      string xstr;
      foreach (DataRow rr in trinfo.Rows) {
        ParentForm.DoProgressBar2(trinfo.Rows.IndexOf(rr), trinfo.Rows.Count);
        xstr = rr["cdate"].ToString();
        try {
          // Reads the first two characters, characters 2-3 and the last four; for an 8-character
          // cdate this matches step 01420's split. Any parse failure gives DateTime.MinValue.
          date = DateTime.Parse(App.Left(xstr, 2) + "/" + App.TPSSubstring(xstr, 2, 2) + "/" + App.Right(xstr, 4));
        } catch {
          date = DateTime.MinValue;
        }
        rec_tran = App.VALInt(rr["temptran"]);
        rec_mod = App.VALInt(rr["tempmod"]);
        rec_source = false;
        code = App.VALInt(App.getNumericPortionLeft(rr["ccode"].ToString()));
        amount = App.VALDecimal(rr["amount"]);
        use_incl = false;
        // A temptran of 37 gives an id_num of 370.
        id_num = App.VALInt(rr["temptran"]) * 10; //get the id number portion of modyyssssstrr = tran(trdata) or modyyssssshrr = header(module) //where t=trancode, h=header, mod=module
        xr_taxid = rr["xr_taxid"].ToString();
        xr_year = App.VALInt(rr["xr_year"]);
        xr_mo = App.VALInt(rr["xr_mo"]);
        xr_typeno = App.VALInt(rr["xr_typeno"]);
        imageflpg = App.VALInt(rr["ipage"]);
        // Every row gets "O" for both status fields and data source 1.
        statover ="O";
        statunder = "O";
        datasrce = 1;

        // Values are positional and must follow tr000000's column order; the final "" fills the
        // last column.
        tr0.Rows.Add(
        rec_tran,
       rec_mod,
       rec_source,
       code,
       date,
       amount,
       use_incl,
       System.DateTime.MinValue, //nontiv1d
       System.DateTime.MinValue, //nontiv2d
       0,     //xr_Action
       id_num,
       0,   //xr_idtotcut
       0,   //xr_idslimit
       0,   //xr_idenelim
       "",   //xrenterstat
       0,   //xr_einver
       0,   //xr_acctdep
       0,   //xr_einchk
       0,   //xr_einmtch
       DateTime.MinValue, //xr_pullflaggedate
       xr_taxid,   //xr_taxid
       xr_year,   //xr_year
       xr_mo,   //xr_mo
       xr_typeno,   //xr_typeno
      "", //xr_tobid
       "", //findmeIn
       imageflpg,   //xr_imagepg
       DateTime.MinValue, //findmeDt
       statover, //statover
       statunder, //statunder
       false, //volflag
       datasrce, //datasrce
       ""
       );
      }
      if (ErrorsDetected) return "Stop";

      return "OK";
    }
  }
}
