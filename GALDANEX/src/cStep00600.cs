/*
 * Copies every tbltemp1 row into the modata table of the TPS data set, turning amount text into
 * numbers and date text into DateTime values. A first pass strips commas from modbal, accint and
 * accpen. A second pass moves a trailing minus on modbal to the front, then appends one modata row
 * per tbltemp1 row in table order. ErrorsDetected is never set in this class, so Go returns "OK"
 * whenever it finishes.
 */
using System;
using System.Data;

namespace GALDANEX
{
    class cStep00600
    {
        cConfiguration UC;
        Form1Main ParentForm;
        int FileNumber = -1;
        /// <summary>
        /// Shared TPS table; this step only appends rows to it.
        /// </summary>
        DataTable modata;    
        string  lcmodbal = "";
        bool ErrorsDetected;

        // Constructors
        public cStep00600(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }

        public String Go(int fileNumber, ref String TextFile, UIErrSp FpS)
        {
            FileNumber = fileNumber;

            DataSet tpsDataSet = App.Data.TPSDataSet;
            modata = tpsDataSet.Tables["modata"];

            String TextFileCrLfs = TextFile;

            // Split string on line feeds.
            string[] txtLines = TextFileCrLfs.Split('\n');

            DataSet tblDataSet = App.Data.LoadTblsDataSet;
            DataTable tbltemp1 = tblDataSet.Tables["tbltemp1"];

            // Done as a separate pass before the conversions below so VALDouble sees plain digits:
            // "1,234.50" becomes "1234.50".
            foreach (DataRow drtemp1 in tbltemp1.Rows)
            {
                String lcvalue1 = drtemp1["modbal"].ToString();
                drtemp1["modbal"] = lcvalue1.Replace(",","");
                String lcvalue2 = drtemp1["accint"].ToString();
                drtemp1["accint"] = lcvalue2.Replace(",", "");
                String lcvalue3 = drtemp1["accpen"].ToString();
                drtemp1["accpen"] = lcvalue3.Replace(",", "");           
            }

            foreach (DataRow drtemp1 in tbltemp1.Rows)
            {
                ParentForm.DoProgressBar2(tbltemp1.Rows.IndexOf(drtemp1), tbltemp1.Rows.Count);  
                lcmodbal = drtemp1["modbal"].ToString().Trim();
                // A trailing minus sign marks a negative balance.
                if (App.Right(lcmodbal, 1) == "-") 
                {
                    // Moves the sign to the front, so "250.00-" becomes "-250.00", which is stored
                    // back before VALDouble reads it.
                    lcmodbal = App.Right(lcmodbal, 1) + App.Left(lcmodbal, lcmodbal.Length - 1); 
                    drtemp1["modbal"] = lcmodbal;
                }

                // The values are positional and must follow modata's column order, which the
                // trailing comments name. The date fields are the same ones cStep00500 rewrites to
                // mm-dd-yyyy.
                modata.Rows.Add(new object[] { App.VALInt(drtemp1["ipage"]),   /* int Recno */
                                               drtemp1["id_no"].ToString(),               /* string IdNo */
                                               drtemp1["modtype"].ToString(),             /* string ModType */
                                               App.VALInt(drtemp1["modper"]),             /* double Modper */
                                               drtemp1["frzcd"].ToString(),               /* string frzcd */
                                               drtemp1["histdo"].ToString(),              /* string HistDO */
                                               App.VALDouble(drtemp1["modbal"]),          /* double Modbal */
                                               drtemp1["ccorp"].ToString(),               /* string CCorp */
                                               App.ConvertToDateTime(drtemp1["hotdt"]),   /* DateTime HotDt */
                                               drtemp1["gattcd"].ToString(),              /* string GatCd */
                                               App.VALDouble(drtemp1["accint"]),          /* double AccInt */
                                               App.ConvertToDateTime(drtemp1["accintdt"]),/* DateTime AccIntDt */
                                               App.ConvertToDateTime(drtemp1["csed"]),    /* DateTime CSED */
                                               App.VALDouble(drtemp1["accpen"]),          /* double AccPen */
                                               App.ConvertToDateTime(drtemp1["accpendt"]),/* DateTime AccPenDt */
                                               App.ConvertToDateTime(drtemp1["rsed"]),    /* DateTime RSED */
                                               App.ConvertToDateTime(drtemp1["ased"]),    /* DateTime ASED */
                                               0,   /* bool lcdelmod */
                                               drtemp1["tempmod"].ToString() });          /* TempMod */
            }
            if (ErrorsDetected) return "Stop"; else return "OK";
        }
    }
}
