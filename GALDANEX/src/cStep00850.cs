/*
 * Checks the transaction date (cdate) of each tbltrinfo row and reports the bad ones. A date must
 * be eight characters in mmddyyyy order, pass App.check_date, and lie between 1/1/1954 and the
 * current time. Rows whose module type, found through tempmod in Tbltemp1, is 76 skip the range
 * test. Bad rows are gathered in crserr, logged through FpS and listed in the rpt_00850 report,
 * and the user then decides whether processing goes on.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace GALDANEX
{
    class cStep00850
    {
        cConfiguration UC;
        Form1Main ParentForm;
        int FileNumber = -1;
        string lncode = "";
        string lcamount = "";
        string lcdate = "";
        string lctid = "";
        string lcycle = "";
        string lcpath = "";
        string  lnanswer = "";
        string lcformname = "";
        string lcdln = "";
        int lnpage;	
        int tempmod;    
        /// <summary>
        /// modtype is kept between rows. When no Tbltemp1 row matches a transaction's tempmod, the
        /// value from the previous transaction is used, or 0 before the first.
        /// </summary>
        int modtype;
        bool llerror;
        DataTable crserr;    //"crserr"
        DataTable tbltrinfo;
        bool ErrorsDetected;
        // Constructors
        public cStep00850(Form1Main parentform, cConfiguration uc)
        {
            UC = uc;
            ParentForm = parentform;
        }

        public String Go(int fileNumber, ref String TextFile, UIErrSp FpS, String lcid)
        {
            FileNumber = fileNumber;

            DataSet cerrDataSet = App.InitStep00850DataSet();
            crserr = cerrDataSet.Tables["crserr"];

            DataSet tblDataSet = App.Data.LoadTblsDataSet;
            tbltrinfo = tblDataSet.Tables["tbltrinfo"];

            foreach (DataRow dr1 in tbltrinfo.Rows)
            {
                ParentForm.DoProgressBar2(tbltrinfo.Rows.IndexOf(dr1), tbltrinfo.Rows.Count);
                tempmod = App.VALInt(dr1["tempmod"]);
                lnpage = App.VALInt(dr1["ipage"]);
                
                lncode = dr1["ccode"].ToString();
                lcamount = dr1["amount"].ToString();
                lcdate = dr1["cdate"].ToString();
                lctid = dr1["accno"].ToString();
                lcycle = dr1["ccycle"].ToString();
                lcdln = dr1["dln"].ToString();

                DataRow[] tmps;
                // The first Tbltemp1 row with the transaction's tempmod gives its module type.
                tmps = tblDataSet.Tables["Tbltemp1"].Select("tempmod=" + tempmod.ToString());
                if (tmps.Length > 0)
                {
                    modtype = App.VALInt(tmps[0]["modtype"]);
                }

                // The length test is made on the untrimmed text, so "03152018 " with a trailing
                // space counts as an error.
                if (lcdate.Length != 8)
                {
                    llerror = true;
                }
                else
                {
                    // mmddyyyy is rearranged to yyyymmdd for check_date, so "03152018" is checked
                    // as "20180315".
                    llerror = !App.check_date(App.Right(lcdate, 4) + App.Left(lcdate, 2) + App.TPSSubstring(lcdate, 2, 2));
                    if (!llerror)
                    {
                        if (modtype > 0)
                        {
                            // Once check_date passes, module type 76 skips the range test and is
                            // never added to the error list.
                            if (modtype == 76)
                            {
                                continue; /*** MILITARY SPOUSE REFUND FILES MAY CONTAIN DATES BEFORE 1954 ***/
                            }
                        }
                        // The same value is rebuilt as "03/15/2018". DateTime.Parse reads it with
                        // the current culture, which must put the month first.
                        DateTime dt = DateTime.Parse(App.Left(lcdate, 2) + "/" + App.TPSSubstring(lcdate, 2, 2) + "/" + App.Right(lcdate, 4));
                        // 1/1/1954 itself passes. Because Now includes the time of day, any date
                        // up to today passes and tomorrow fails.
                        if ((dt < DateTime.Parse("1/1/1954") || (dt > System.DateTime.Now)))
                        {
                            llerror = true;
                        }
                        else
                        {
                            llerror = false;
                        }
                    }
                }
                // Values go in by position and must follow crserr's columns, which are read back
                // below as pageno, trcode, amount, cdate, tid, ccycle and dln.
                if (llerror)
                {
                    // add to list of errors
                    crserr.Rows.Add(
                                new object[] {
                                                lnpage, 
                                                lncode, 
                                                lcamount, 
                                                lcdate,
                                                lctid,
                                                lcycle,
                                                lcdln
                                            });
                }
            }

            if (crserr.Rows.Count > 0)
            {
                DataTable crs = crserr.Clone();
                crs.TableName = "crsError";
                
                foreach (DataRow dr2 in crserr.Rows)
                {
                    crs.ImportRow(dr2);
                    string strmessage = "" + "Page="+ App.VALInt(dr2["pageno"]).ToString() + ", Code=" + dr2["trcode"].ToString()
                                        + ", Amount=" + dr2["amount"].ToString() + ", Date=" + dr2["cdate"].ToString() + ", ID=" + dr2["tid"].ToString()
                                        + ", Cycle=" + dr2["ccycle"].ToString() + ", DLN=" + dr2["dln"].ToString();
                    // The date, cycle, code and DLN are the texts LineOfTextOnPage looks for on
                    // the page to place the error.
                    string[] txtLines = { dr2["cdate"].ToString(), dr2["ccycle"].ToString(), dr2["trcode"].ToString(), dr2["dln"].ToString() };
                    int plne = App.LineOfTextOnPage(App.VALInt(dr2["pageno"]), TextFile, txtLines);
                    FpS.ErrSet(UIErrSp.ErrTag.ErrTag_InvalidTranactionDate, strmessage, plne, 0, FileNumber + 1, App.VALInt(dr2["pageno"]));
                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp12Step00850, App.Data.ErrorDataSet);
                    
                }

                DataSet ds1 = new DataSet("step00850");
                ds1.Tables.Add(crs);
                ShowStep850ErrorReport(ds1);

                // Only a NO answer sets ErrorsDetected; YES keeps the "OK" result with the errors
                // still logged and reported.
                DialogResult result = MessageBox.Show(UC.ParentHandle, "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (result == DialogResult.No) ErrorsDetected = true;
            }
           // The status is refreshed whether or not any date was flagged.
           ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp12Step00850, App.Data.ErrorDataSet);
            if (ErrorsDetected) return "Stop"; else return "OK";
        }

        private void ShowStep850ErrorReport(DataSet ds)
        {
            App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_00850.rpt", "Invalid Transaction Dates", UIErrSp.ErrGrp.Grp12Step00850));
        }
    }
}
