/*
 * Checks the date fields and the module period of each row in the tbltemp1 table of
 * App.Data.LoadTblsDataSet, and reports the rows that fail. Each non-empty date is expected as
 * MMDDYYYY. The all-zero value "00000000" is cleared, and any other value is rearranged to
 * YYYYMMDD and passed to App.check_date. A failure sets ErrField and err1 = 100 on the row and
 * logs an error at the page line where the field's label text is found. After the scan the flagged
 * rows go into a crsError table for a queued report, and the user decides whether to continue, so
 * Go returns "OK" or "Stop".
 */
using System;
using System.Data;
using System.Windows.Forms;


/// <summary>
//  [cStep00405]   Modper test was changed to check only 1954 through current year + 1.    
/// </summary>

namespace GALDANEX
{
    class cStep00405
    {
        #region Variables
        private cConfiguration UC;
        private Form1Main ParentForm;
        private int FileNumber = -1;
        /// <summary>
        /// Set only when the user answers No to the continue prompt, which makes Go return "Stop".
        /// </summary>
        private bool ErrorsDetected = false;
        string lcdate;
        string lcval;


        #endregion Variables
        public cStep00405(Form1Main parentform, cConfiguration uc)
        {

            UC = uc;
            ParentForm = parentform;
        }

        public string Go(int fileNumber, ref string TextFile, UIErrSp FpS)
        {
            FileNumber = fileNumber;

            string[] lines = TextFile.Split('\n');
            DataSet DS = App.Data.LoadTblsDataSet;
            DataTable tabletemp1 = DS.Tables["tbltemp1"];

            foreach (DataRow tblrow in tabletemp1.Rows)
            {
                ParentForm.DoProgressBar2(tabletemp1.Rows.IndexOf(tblrow), tabletemp1.Rows.Count);
                // Only non-empty values are checked, so an empty date is never an error here.
                if (tblrow["hotdt"].ToString() != "")
                {
                    lcval = tblrow["hotdt"].ToString().Trim();
                    // The all-zero date counts as no date: it is cleared, not reported.
                    if (lcval == "00000000")
                    {
                        tblrow["hotdt"] = "";
                    }
                    else
                    {
                        // The input has no separators, so "01252016" is rearranged to "20160125"
                        // before the check.
                        lcdate = App.TPSSubstring(lcval, 4, 4) + App.TPSSubstring(lcval, 0, 2) + App.TPSSubstring(lcval, 2, 2);
                        if (!App.check_date(lcdate))
                        {
                            // ErrField holds one name per row, so when several fields fail, the
                            // last one checked is the name left behind.
                            tblrow["ErrField"] = "hotdt";
                            tblrow["err1"] = 100;
                            string[] strArrayToFind = { "2% INT DT-" };
                            // This finds the page line that holds the label. Adding one here and
                            // subtracting one in the ErrSet call passes that line number on
                            // unchanged.
                            int lnrecnum = App.LineOfTextOnPage(App.VALInt(tblrow["ipage"]), TextFile, strArrayToFind) + 1;
                            string lcMsg = "HOT date is bad.";
                            // The cast unboxes ipage, so that column must hold Int32 values or the
                            // cast throws. The file number is passed one-based.
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_DateErrInModInfo, lcMsg, lnrecnum - 1, 0, FileNumber + 1, (int)tblrow["ipage"]);

                            // The status line is refreshed after every logged error, not only at
                            // the end.
                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp8Step00405, App.Data.ErrorDataSet);


                        }
                    }
                }
                // The same rule as for hotdt applies: an empty value is skipped, all zeros are
                // cleared, and any other value is read as MMDDYYYY.
                if (tblrow["accintdt"].ToString() != "")   // 1120 code L
                {
                    lcval = tblrow["accintdt"].ToString().Trim();
                    if (lcval == "00000000")
                    {
                        tblrow["accintdt"] = "";
                    }
                    else
                    {

                        lcdate = App.TPSSubstring(lcval, 4, 4) + App.TPSSubstring(lcval, 0, 2) + App.TPSSubstring(lcval, 2, 2);
                        if (!App.check_date(lcdate))
                        {
                            tblrow["ErrField"] = "accintdt";
                            tblrow["err1"] = 100;
                            string[] strArrayToFind = { "ACRUED INTEREST" };
                            int lnrecnum = App.LineOfTextOnPage(App.VALInt(tblrow["ipage"]), TextFile, strArrayToFind) + 1;
                            string lcMsg = "ACRUED INTEREST date is bad.";
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_DateErrInModInfo, lcMsg, lnrecnum - 1, 0, FileNumber + 1, (int)tblrow["ipage"]);

                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp8Step00405, App.Data.ErrorDataSet);

                        }
                    }
                }

                if (tblrow["csed"].ToString() != "")     //carryover SOL 1120 code D
                {
                    lcval = tblrow["csed"].ToString().Trim();
                    if (lcval == "00000000")
                    {
                        tblrow["csed"] = "";
                    }
                    else
                    {
                        lcdate = App.TPSSubstring(lcval, 4, 4) + App.TPSSubstring(lcval, 0, 2) + App.TPSSubstring(lcval, 2, 2);

                        if (!App.check_date(lcdate))
                        {
                            tblrow["ErrField"] = "csed";
                            tblrow["err1"] = 100;
                            string[] strArrayToFind = { "CSED" };
                            int lnrecnum = App.LineOfTextOnPage(App.VALInt(tblrow["ipage"]), TextFile, strArrayToFind) + 1;
                            string lcMsg = "CSED date is bad.";
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_DateErrInModInfo, lcMsg, lnrecnum - 1, 0, FileNumber + 1, (int)tblrow["ipage"]);

                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp8Step00405, App.Data.ErrorDataSet);

                        }
                    }
                }
                if (tblrow["accpendt"].ToString() != "")   // 1120 code O
                {
                    // Unlike the other date fields, this value is not trimmed, so surrounding
                    // spaces shift the substrings taken below.
                    lcval = tblrow["accpendt"].ToString();
                    if (lcval == "00000000")
                    {
                        tblrow["accpendt"] = "";
                    }
                    else
                    {

                        lcdate = App.TPSSubstring(lcval, 4, 4) + App.TPSSubstring(lcval, 0, 2) + App.TPSSubstring(lcval, 2, 2);
                        // accpendt is also accepted in YYYYMMDD form. When the MMDDYYYY reading
                        // fails, the value is read again with the year first.
                        if (!App.check_date(lcdate))

                        {
                            lcdate = App.Left(lcval, 4) + App.TPSSubstring(lcval, 4, 2) + App.Right(lcval, 2);
                            if (!App.check_date(lcdate))
                            {
                                tblrow["ErrField"] = "accpendt";
                                tblrow["err1"] = 100;

                                string[] strArrayToFind = { "ACCRUED PENALTY" };
                                int lnrecnum = App.LineOfTextOnPage(App.VALInt(tblrow["ipage"]), TextFile, strArrayToFind) + 1;
                                string lcMsg = "ACCRUED PENALTY date is bad.";
                                FpS.ErrSet(UIErrSp.ErrTag.ErrTag_DateErrInModInfo, lcMsg, lnrecnum - 1, 0, FileNumber + 1, (int)tblrow["ipage"]);
                                ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp8Step00405, App.Data.ErrorDataSet);



                            }
                            else
                            {
                                // A value that is valid as YYYYMMDD is rewritten as MMDDYYYY, to
                                // match the other fields. For example, "20160125" becomes
                                // "01252016".
                                tblrow["accpendt"] = App.TPSSubstring(lcval, 4, 4) + App.TPSSubstring(lcval, 0, 2) + App.TPSSubstring(lcval, 2, 2);
                            }

                        }

                    }
                }

                if (tblrow["rsed"].ToString() != "")     // 1120X code E
                {
                    lcval = tblrow["rsed"].ToString().Trim();
                    if (lcval == "00000000")
                    {
                        tblrow["rsed"] = "";
                    }
                    else
                    {
                        lcdate = App.TPSSubstring(lcval, 4, 4) + App.TPSSubstring(lcval, 0, 2) + App.TPSSubstring(lcval, 2, 2);
                        if (!App.check_date(lcdate))
                        {
                            tblrow["ErrField"] = "rsed";
                            tblrow["err1"] = 100;

                            string[] strArrayToFind = { "RSED" };
                            int lnrecnum = App.LineOfTextOnPage(App.VALInt(tblrow["ipage"]), TextFile, strArrayToFind) + 1;
                            string lcMsg = "RSED date is bad.";
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_DateErrInModInfo, lcMsg, lnrecnum - 1, 0, FileNumber + 1, (int)tblrow["ipage"]);

                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp8Step00405, App.Data.ErrorDataSet);

                        }
                    }
                }



                if (tblrow["ased"].ToString() != "")   // 1120X code Q
                {
                    lcval = tblrow["ased"].ToString().Trim();
                    if (lcval == "00000000")
                    {
                        tblrow["ased"] = "";
                    }
                    else
                    {

                        lcdate = App.TPSSubstring(lcval, 4, 4) + App.TPSSubstring(lcval, 0, 2) + App.TPSSubstring(lcval, 2, 2);
                        if (!App.check_date(lcdate))
                        {
                            tblrow["ErrField"] = "ased";
                            tblrow["err1"] = 100;
                            string[] strArrayToFind = { "ASED" };
                            int lnrecnum = App.LineOfTextOnPage(App.VALInt(tblrow["ipage"]), TextFile, strArrayToFind) + 1;
                            string lcMsg = "ASED date is bad.";
                            FpS.ErrSet(UIErrSp.ErrTag.ErrTag_DateErrInModInfo, lcMsg, lnrecnum - 1, 0, FileNumber + 1, (int)tblrow["ipage"]);
                            ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp8Step00405, App.Data.ErrorDataSet);



                        }
                    }
                }

                // A module period is reported unless Checkmodper accepts it or it contains
                // "000000". So an empty period is reported, while "000000" itself is not.
                if (!Checkmodper(tblrow["modper"].ToString()) && !tblrow["modper"].ToString().Contains("000000"))
                {
                    tblrow["ErrField"] = "modper";
                    tblrow["err1"] = 100;
                    string[] strArrayToFind = { "TAX PERIOD" };
                    int lnrecnum = App.LineOfTextOnPage(App.VALInt(tblrow["ipage"]), TextFile, strArrayToFind) + 1;
                    string lcMsg = "Module Period is bad. ";
                    FpS.ErrSet(UIErrSp.ErrTag.ErrTag_DateErrInModInfo, lcMsg, lnrecnum - 1, 0, FileNumber + 1, (int)tblrow["ipage"]);
                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp8Step00405, App.Data.ErrorDataSet);

                }



            }


            {
                // Sorting by ipage puts the report in page order. The Select also picks rows whose
                // err1 was already 100 before this call.
                DataRow[] rows = tabletemp1.Select("err1=100", "ipage ASC");
                {
                    if (rows.Length > 0)
                    {

                        {
                            // Clone copies only the schema, so the report table holds just the
                            // imported error rows.
                            DataTable crsErrorTable = tabletemp1.Clone();
                            crsErrorTable.TableName = "crsError";
                            foreach (DataRow row in rows)
                            {
                                crsErrorTable.ImportRow(row);

                            }
                            {
                                DataSet ds = new DataSet("step00405");

                                ds.Tables.Add(crsErrorTable);
                                // The report is only queued in App.Reports, and the Yes/No prompt
                                // follows at once.
                                ShowStep405ErrorReport(ds);

                                DialogResult DialogAnswer = MessageBox.Show(UC.ParentHandle,
                                    "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning);
                                // Only No stops processing. Any other answer leaves ErrorsDetected
                                // as it was.
                                if (DialogAnswer == DialogResult.No) ErrorsDetected = true;
                            }
                        }
                    }


                    // This refresh runs even when no row failed.
                    ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp8Step00405, App.Data.ErrorDataSet);

                    if (ErrorsDetected)
                        return "Stop";
                    return "OK";

                }
            }
        }//public string Go(int fileNumber, ref string TextFile, UIErrSp FpS)


        void ShowStep405ErrorReport(DataSet ds)
        {
            App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_00405.rpt", "Date Error In Module Information", UIErrSp.ErrGrp.Grp8Step00405));

            return;
        }

        /// <summary>
        /// Accepts a period whose App.GetNumberic form has exactly six digits and reads as YYYYMM.
        /// The year must be from 1954 to next year and the month from 1 to 12. For example,
        /// "201512" passes, while "201513" and "195312" fail.
        /// </summary>
        bool Checkmodper(string modper)
        {

            if (modper == "")
                return false;
            if (modper == "000000")
                return false;

            {
                string lctmp = App.GetNumberic(modper);
                if (lctmp.Length != 6)
                    return false;

                // allow any date from 1954 through NEXT year
                int lnyear = App.VALInt(App.Left(lctmp, 4));
                // The upper limit follows the system clock: it is the current year plus one at the
                // time of the call.
                if (lnyear < 1954 || lnyear > (System.DateTime.Now.Year + 1))
                    return false;


                // The month is the last two of the six digits.
                int lnmonth = App.VALInt(App.Right(lctmp, 2));
                if (lnmonth < 1 || lnmonth > 12)
                    return false;
                return true;
            }
        }




    }
}
